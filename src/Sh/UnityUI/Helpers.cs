namespace Sh.UnityUI
{
    /// <summary>
    /// Small helpers of the screens.
    /// </summary>
    public static class Helpers
    {
        public static void Swap<T>(ref T a, ref T b)
        {
            T temp = a;
            a = b;
            b = temp;
        }
    }
}
