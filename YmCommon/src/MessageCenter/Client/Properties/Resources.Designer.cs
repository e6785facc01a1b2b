namespace Obtato.MessageCenter.Client.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Message-center log texts (Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Obtato.MessageCenter.Client.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>タブ選択イベントを送信しました。製品コード:{0}</summary>
        internal static string L61400_10
        {
            get { return ResourceManager.GetString("L61400_10", Culture); }
        }

        /// <summary>タブ選択イベントの送信に失敗しました。</summary>
        internal static string L61400_2004
        {
            get { return ResourceManager.GetString("L61400_2004", Culture); }
        }

        /// <summary>Webページの表示に失敗しました。</summary>
        internal static string L61405_2001
        {
            get { return ResourceManager.GetString("L61405_2001", Culture); }
        }
    }
}
