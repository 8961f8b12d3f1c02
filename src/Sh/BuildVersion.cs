/*
 * Holds fixed build identifiers: a build number, a version string and a revision string.
 */
namespace Sh {
    public class BuildVersion {
        public static readonly int JenkinsBuildNumber = 395;

        public static readonly string Version = "0.9.1";

        public static readonly string Revision = "1281232b7169c275a32dff8f019a506ac5e6b2a5";
    }
}
