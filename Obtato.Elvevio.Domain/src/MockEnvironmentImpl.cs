/*
 * Uses the same path and product logic as EnvironmentImpl, except for Image. Image is placed under
 * a fixed folder inside the current user's documents folder (SpecialFolder.Personal) instead of
 * the system temp folder. Loader must still be set before any root-based path is read, because
 * CurrentRootPath dereferences it.
 */
using System;
using System.IO;
using Obtato.Elvevio.Domain.Properties;

namespace Obtato.Elvevio.Domain
{
	public class MockEnvironmentImpl : IEnvironmentImpl
	{
		/// <summary>環境取得用情報</summary>
		public IEnvironmentLoader Loader { get; set; }

		/// <summary>カレントディレクトリ</summary>
		public string CurrentRootPath
		{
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
				string documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				// The literal does not start with a separator or drive, so Path.Combine appends it
				// under the documents folder instead of replacing that path.
				string templateFolder = Path.Combine(documents, "Obtato\\弥生販売データフォルダ\\\\LayoutTemplate");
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
				return string.Format(Resources.Product_RegVersionFormat, Resources.Product_MajorVersion);
			}
		}
	}
}
