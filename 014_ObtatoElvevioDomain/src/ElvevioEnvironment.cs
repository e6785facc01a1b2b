using System;
using Unity;

namespace Obtato.Elvevio.Domain
{
	/// <summary>
	/// Static entry point for environment values. The values come from whichever IEnvironmentImpl
	/// the container has registered, so tests can swap in MockEnvironmentImpl.
	/// </summary>
	public static class ElvevioEnvironment
	{
		private static IEnvironmentImpl _instance;

		/// <summary>
		/// Must run before any property below is read. Until then _instance is null, and Image,
		/// Product and VersionForReg throw NullReferenceException. Calling it again replaces the
		/// implementation for every caller.
		/// </summary>
		public static void Initialize(IUnityContainer container)
		{
			_instance = container.Resolve<IEnvironmentImpl>();
		}

		/// <summary>
		/// These three properties read from the resolved implementation on each access, so a
		/// re-Initialize takes effect immediately.
		/// </summary>
		public static string Image
		{
			get
			{
				return _instance.Image;
			}
		}

		public static string Product
		{
			get
			{
				return _instance.Product;
			}
		}

		public static string VersionForReg
		{
			get
			{
				return _instance.VersionForReg;
			}
		}

		/// <summary>
		/// Reading this property, and every other property in this class below, always throws
		/// NotSupportedException. A caller must not rely on any of them returning a value.
		/// </summary>
		public static string CurrentRootPath
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string Data
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string Index
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string History
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string List
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string FormTemplate
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string LayoutTemplate
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string Favorite
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string Setting
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string ProductPathForDBS
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string Version
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string ProductType
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string ProductName
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string NonRegCustNo
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		#region かんたんインフォメーション

		/// <summary>
		/// These paths and keywords throw NotSupportedException like the rest. OverNT throws too
		/// instead of returning false.
		/// </summary>
		public static string InfoXmlPath
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string FaqXmlPath
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string EmptyInfoXmlPath
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string EmptyFaqXmlPath
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string UpdatingInfoXmlPath
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string UpdatingFaqXmlPath
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string ErrorAuthInfoXmlPath
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string ErrorAuthFaqXmlPath
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string ErrorConnectInfoXmlPath
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string ErrorConnectFaqXmlPath
		{
			get
			{
				throw new NotSupportedException();
			}		
		}

		public static string ErrorInvalidInfoXmlPath
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string ErrorInvalidFaqXmlPath
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string ErrorAuthHtmlPath
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string ErrorConnectHtmlPath
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string ErrorInvalidHtmlPath
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string XmlAuthErrorUrlKeyword
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string XmlConnectErrorUrlKeyword
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string XmlParseErrorUrlKeyword
		{
			get
			{
				throw new NotSupportedException();
			}
		}


		public static string XmlTelnoReplaceKeyword
		{
			get
			{
				throw new NotSupportedException();
			}
		}


		public static string XmlCustcodeReplaceKeyword
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static bool OverNT
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		#endregion

		public static string ElvevioSharedFolder
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string ImageInfoFilePath
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string TemporaryDirectory
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public static string EscapeDirectory
		{
			get
			{
				throw new NotSupportedException();
			}
		}

	}
}
