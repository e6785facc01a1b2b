/*
 * Gives the rest of the program static access to environment paths and product strings through one
 * IEnvironmentImpl resolved from a Unity container. Initialize stores that implementation in a
 * shared static field and attaches a resolved IEnvironmentLoader to it. Every forwarding property
 * then reads through that field on each access, with no caching. The path-valued properties depend
 * on the loader attached during Initialize.
 */
using System;
using Unity;

namespace Obtato.Elvevio.Domain
{
	public static class ElvevioEnvironment
	{
		/// <summary>
		/// Shared by every caller in the process; Initialize is the only shown code that writes it.
		/// </summary>
		private static IEnvironmentImpl _instance;

		/// <summary>
		/// Must run before any property below is read. Until then _instance is null, and the
		/// forwarding properties throw NullReferenceException. Calling it again replaces the
		/// implementation and its loader for every caller.
		/// </summary>
		public static void Initialize(IUnityContainer container)
		{
			// If Resolve throws here, the assignment does not happen and any previously stored
			// implementation stays in place.
			_instance = container.Resolve<IEnvironmentImpl>();
			// In both shown implementations, CurrentRootPath, Data, Index and LayoutTemplate
			// combine Loader.SettingWorkDirectory and Loader.CurrentRootDirectory, so they depend
			// on this assignment. Image, Product, VersionForReg and ProductPathForDBS do not use
			// the loader.
			_instance.Loader = container.Resolve<IEnvironmentLoader>();
		}

		/// <summary>
		/// These properties read from the resolved implementation on each access, so a
		/// re-Initialize takes effect immediately.
		/// </summary>
		public static string Image
		{
			get
			{
				// The result depends on the resolved implementation: EnvironmentImpl builds it
				// under the system temp path, while MockEnvironmentImpl builds it under the user's
				// documents folder.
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
				// Both shown implementations build this by inserting Product_MajorVersion into the
				// Product_RegVersionFormat resource.
				return _instance.VersionForReg;
			}
		}

		public static string CurrentRootPath
		{
			get
			{
				return _instance.CurrentRootPath;
			}
		}

		/// <summary>
		/// The properties below throw NotSupportedException, except Data, Index, LayoutTemplate and
		/// ProductPathForDBS, which forward like the ones above.
		/// </summary>

		public static string Data
		{
			get
			{
				// The result is recomputed from CurrentRootPath on each read, so it follows the
				// loader's directories at the moment of the call.
				return _instance.Data;
			}
		}

		public static string Index
		{
			get
			{
				return _instance.Index;
			}
		}

		public static string History
		{
			get
			{
				// Thrown unconditionally, even before Initialize, because this getter never
				// touches _instance. Reading it therefore cannot show whether setup has run.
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
				return _instance.LayoutTemplate;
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
				return _instance.ProductPathForDBS;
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

		public static string InfoXmlPath
		{
			get
			{
				// Every getter in this region throws the same way and reads neither _instance nor
				// Resources.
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
				// The four properties after the region also throw without touching _instance.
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
