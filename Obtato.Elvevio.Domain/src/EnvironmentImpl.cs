/*
 * Computes the environment paths and product strings used by ElvevioEnvironment. The root path
 * joins the loader's work directory and current root directory, and the data, index and
 * layout-template paths are joined under that root on every read. Product values and the image
 * path come from resources and the system temp folder.
 */
using System.IO;
using Obtato.Elvevio.Domain.Properties;

namespace Obtato.Elvevio.Domain
{
	public class EnvironmentImpl : IEnvironmentImpl
	{
		/// <summary>環境取得用情報</summary>
		public IEnvironmentLoader Loader { get; set; }

		/// <summary>カレントディレクトリ</summary>
		public string CurrentRootPath
		{
			// Loader must be set first; for example, "C:\Work" and "Current" give
			// "C:\Work\Current".
			get { return Path.Combine(Loader.SettingWorkDirectory, Loader.CurrentRootDirectory); }
		}

		public string Data
		{
			get { return Path.Combine(this.CurrentRootPath, Resources.Path_Data); }
		}

		public string Index
		{
			get { return Path.Combine(this.CurrentRootPath, Resources.Path_Index); }
		}

		public string LayoutTemplate
		{
			get { return Path.Combine(this.CurrentRootPath, Resources.Path_LayoutTemplate); }
		}

		public string ProductPathForDBS
		{
			get { return Resources.ProductForDBS; }
		}

		public string Image
		{
			get
			{
				string templateFolder = Path.Combine(Path.GetTempPath(), Resources.Folder_TempLayoutTemplate);
				return Path.Combine(templateFolder, Resources.Path_Image);
			}
		}

		public string Product
		{
			get
			{
				return Resources.Product;
			}
		}

		public string VersionForReg
		{
			get
			{
				// Product_MajorVersion fills the format's {0} placeholder.
				return string.Format(Resources.Product_RegVersionFormat, Resources.Product_MajorVersion);
			}
		}
	}
}
