// Stand-in for YmCommon's MessageCenterStarter (outside code): starts the message center beside this
// library for the product, after an optional thread has ended.
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Obtato.YmUtil.Toolkit;

namespace Obtato.YmCommon.BizLogic.ProductApp
{
    public static class MessageCenterStarter
    {
        public static void AsyncStartProcess(ProductInfo productInfo)
        {
            AsyncStartProcess(null, productInfo);
        }

        public static void AsyncStartProcess(Thread waitFor, ProductInfo productInfo)
        {
            Thread thread = new Thread(() =>
            {
                try
                {
                    if (waitFor != null)
                    {
                        waitFor.Join();
                    }
                    string dir = Path.GetDirectoryName(typeof(MessageCenterStarter).Assembly.Location);
                    Launcher.Start(Path.Combine(dir, "MessageCenter.exe"), new List<string> { productInfo.ModulePath });
                }
                catch (System.Exception ex)
                {
                    new Obtato.YmUtil.Logger().Error(null, "MessageCenter could not be started.", ex);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
