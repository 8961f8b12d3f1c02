/*
 * Checks that a base request carrying a client-version command extension survives serialization
 * and parsing, and that malformed bytes raise InvalidProtocolBufferException. VersionRequest
 * builds the request both tests use, and Parse reads bytes back with whatever extension registry
 * it is given. The command only comes back typed when SystemRequests has registered its extensions
 * in that registry before parsing. Each test creates its own registry.
 */
using System;
using Google.ProtocolBuffers;
using Sh.ServerInteraction;
using Xunit;

namespace Sh.Tests
{
    public class ProtocolTests
    {
        private static BaseRequest VersionRequest()
        {
            BaseRequest request = new BaseRequest(BaseRequest.Types.Type.GET_CLIENT_VERSION_INFO, 1700000000, 7, "session-1", null);
            request.SetExtension(GetClientVersionInfoRequest.Cmd, new GetClientVersionInfoRequest(PlatformType.ANDROID_PLATFORM, "1.2.3"));
            return request;
        }

        private static BaseRequest Parse(byte[] bytes, ExtensionRegistry registry)
        {
            // Parse reads the whole array through one CodedInputStream, so a cut-off or corrupt
            // array fails inside this call.
            return (BaseRequest) BaseRequest.DefaultInstance.Create(CodedInputStream.CreateInstance(bytes), registry);
        }

        [Fact]
        public void RequestWithCommandExtensionRoundTrips()
        {
            ExtensionRegistry registry = ExtensionRegistry.CreateInstance();
            SystemRequests.RegisterAllExtensions(registry);
            BaseRequest request = VersionRequest();

            BaseRequest parsed = Parse(request.ToByteArray(), registry);

            // Message equality covers the extension as well; the checks after it pin single
            // fields, including that HasNumber reads true and HasResendTryNumber false after the
            // round trip.
            Assert.Equal(request, parsed);
            Assert.Equal(1700000000, parsed.OperationTime);
            Assert.True(parsed.HasNumber);
            Assert.False(parsed.HasResendTryNumber);
            Assert.Equal("session-1", parsed.SessionId);
            GetClientVersionInfoRequest command = parsed.GetExtension(GetClientVersionInfoRequest.Cmd);
            Assert.Equal(PlatformType.ANDROID_PLATFORM, command.Platform);
            Assert.Equal("1.2.3", command.Version);

            // Without the registration the extension is skipped as an unknown field.
            BaseRequest bare = Parse(request.ToByteArray(), ExtensionRegistry.CreateInstance());
            Assert.Null(bare.GetExtension(GetClientVersionInfoRequest.Cmd));
            // Only the command is dropped; the base request's own fields such as Type still parse.
            Assert.Equal(BaseRequest.Types.Type.GET_CLIENT_VERSION_INFO, bare.Type);

            // A message carrying no fields reads back as its default instance.
            Assert.Equal(AbilityResultBeginAction.DefaultInstance, new AbilityResultBeginAction(CodedInputStream.CreateInstance(new byte[0]), registry));
            Assert.Equal(AbilityResultAction.DefaultInstance, new AbilityResultAction(CodedInputStream.CreateInstance(new byte[0]), registry));
        }

        [Fact]
        public void MalformedInputIsRejected()
        {
            ExtensionRegistry registry = ExtensionRegistry.CreateInstance();
            SystemRequests.RegisterAllExtensions(registry);
            // These bytes are known to parse, so removing just their final byte isolates
            // truncation as the only fault.
            byte[] valid = VersionRequest().ToByteArray();

            // Tag 0 is never a field key.
            Assert.Throws<InvalidProtocolBufferException>(() => Parse(new byte[] { 0x00 }, registry));
            // The embedded command claims more bytes than are left.
            Assert.Throws<InvalidProtocolBufferException>(() => Parse(valid.AsSpan(0, valid.Length - 1).ToArray(), registry));
            // Field 4 (tag 32) holds a varint longer than ten bytes.
            byte[] longVarint = { 32, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x01 };
            Assert.Throws<InvalidProtocolBufferException>(() => Parse(longVarint, registry));
        }
    }
}
