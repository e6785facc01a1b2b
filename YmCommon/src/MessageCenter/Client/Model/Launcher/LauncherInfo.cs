namespace Obtato.MessageCenter.Client.Model.Launcher
{
    /// <summary>
    /// Launch information of one product button: the product's details and where it starts.
    /// </summary>
    internal abstract class LauncherInfo
    {
        protected LauncherInfo(ProductInfoItem productInfoItem)
        {
            Code = productInfoItem.Code;
            Generation = productInfoItem.Generation;
            Category = productInfoItem.Category;
            Name = productInfoItem.Name;
        }

        public int Code { get; private set; }

        public ObtatoGeneration Generation { get; private set; }

        public string Category { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// Path the product starts from.
        /// </summary>
        public abstract string ProductPath { get; protected set; }

        /// <summary>
        /// Path of the product's manual.
        /// </summary>
        public abstract string ManualPath { get; protected set; }
    }
}
