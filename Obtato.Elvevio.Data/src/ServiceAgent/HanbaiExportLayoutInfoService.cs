/*
 * Reads and writes the layout info list through the injected XML parser. Any parser failure
 * becomes DataReadException or DataWriteException, with the same message and the original
 * exception kept as the inner one.
 */
using System;
using System.Collections.Generic;
using Obtato.Elvevio.Domain;
using Obtato.Elvevio.Domain.Model;
using Obtato.Elvevio.Data;
using Obtato.Elvevio.Data.DataAccess;
using Obtato.Elvevio.Data.AOP;
using Obtato.Elvevio.Data.DataManagement;
using Obtato.Elvevio.Data.DataAccess.Parser;
using Unity;

namespace Obtato.Elvevio.Data.ServiceAgent
{
    internal class HanbaiExportLayoutInfoService :
        IHanbaiExportLayoutInfoService,
        IDirectFileLoader<IEnumerable<HanbaiExportLayoutInfo>>
    {
        /// <summary>
        /// Unity sets this after construction. If it is left unset, the resulting
        /// NullReferenceException is caught and reported as a read or write failure.
        /// </summary>
        [Dependency]
        public IXmlParser<HanbaiExportLayoutInfo> XmlParser { get; set; }
        #region IDirectFileLoader メンバ(藩売用レイアウト情報)

        public IEnumerable<HanbaiExportLayoutInfo> Read(string path)
        {
            try
            {
                return XmlParser.Read(path);
            }
            catch (Exception ex)
            {
                throw new DataReadException(ex.Message, ex);
            }
        }

        public void Write(IEnumerable<HanbaiExportLayoutInfo> entity, string path)
        {
            try
            {
                XmlParser.Write(entity, path);
            }
            catch (Exception ex)
            {
                throw new DataWriteException(ex.Message, ex);
            }
        }
        #endregion
    }
}
