/*
 * Offers static calls for initializing, writing and flushing operation logs, but every method body
 * here is empty, so each call returns at once and records nothing.
 */
namespace Obtato.YmActivateProxy.Managed
{
    public class CommonProxy
    {
        public static void InitializeCommonProxy(Managed.ProductType productType, uint productType2)
        {
        }

        public static void WriteOpeLogString(string key, string value)
        {
        }

        public static void WriteOpeLogDouble(string key, double value)
        {
        }

        public static void WriteOpeLogStringArray(string key, string[] values)
        {
        }

        public static void WriteOpeLogDoubleArray(string key, double[] values)
        {
        }

        public static void WriteOpeLogFlush()
        {
        }
    }
}
