/*
 * Plain data holders describing an exported layout. The layout carries a template name, a comment,
 * a Guid used as its file name, a form type, a creator record with product and version strings,
 * and a sequence of image entries, each pairing an image file name with a Guid. None of these
 * classes raise change notifications.
 */
using System.Collections.Generic;

namespace Obtato.Seikyu.Model
{
	public class HanbaiExportLayoutInfo
	{
		#region プロパティ

		public const string VERSION = "1.0";

		public string LayoutTemplateName { get; set; }

		public string Comment { get; set; }

		public System.Guid FileName { get; set; }

		public FormType FormType { get; set; }

		public HanbaiExportLayoutCreaterInfo Creater { get; set; }

		public IEnumerable<HanbaiExportLayoutImageInfo> Images { get; set; }

		#endregion
	}

	public class HanbaiExportLayoutCreaterInfo
	{
		public const string DEFAULT_PRODUCT = "Seikyu";
		public const string DEFAULT_PRODUCTVERSION_15ORLESSER = "13.0";
		public const string DEFAULT_PRODUCTVERSION_17ORLESSER = "16.0";
		public const string DEFAULT_PRODUCTVERSION_21ORLESSER = "17.1";
		public const string DEFAULT_PRODUCTVERSION = "22.0";

		#region プロパティ

		public string Product
		{
			get;
			set;
		}

		public string ProductVersion
		{
			get;
			set;
		}

		#endregion
	}

	public class HanbaiExportLayoutImageInfo
	{
		#region プロパティ

		public string ImageFileName { get; set; }

		public System.Guid Id { get; set; }

		#endregion
	}
}
