/*
 * Holds the inputs for creating a form in one of two exclusive modes: copying an existing form
 * identified by its ID and data source type, or creating a blank form of a given FormType. Each
 * constructor fills one group and sets the other to null, so receivers tell the mode by which
 * properties have values.
 */
using System;
using Obtato.Elvevio.Domain.Model;

namespace Obtato.Elvevio.Presentation.ViewModels.Arguments
{
    /// <summary>
    /// 「帳票を作成する」メッセージに関する情報を持ったクラスです。
    /// デザインタブ上で発火するメッセージに渡すべき項目情報を格納します。
    /// </summary>
    public class CreateFormArgs
    {
        /// <summary>
        /// 複製元帳票ID
        /// </summary>
        public Guid? SourceFormId { get; private set; }

        /// <summary>
        /// 複製元帳票DataSourceType
        /// </summary>
        public DataSourceType? DataSourceType { get; private set; }

        /// <summary>
        /// 指定帳票種類
        /// </summary>
        public FormType? CreateFormType { get; private set; }

        /// <summary>
        /// 複製元各情報を使って初期化する。
        /// </summary>
        /// <param name="sourceFormId">複製元帳票ID</param>
        /// <param name="dataSourceType">複製元帳票DataSourceType</param>
        public CreateFormArgs(Guid  sourceFormId, DataSourceType dataSourceType)
        {
            SourceFormId = sourceFormId;
            DataSourceType = dataSourceType;
            // Null here marks the copy mode.
            CreateFormType = null;
        }

        /// <summary>
        /// 空白の帳票を作成する為の情報で初期化する。
        /// </summary>
        /// <param name="createFormType">作成帳票種類</param>
        public CreateFormArgs(FormType createFormType)
        {
            // Both copy-source values are null, marking a blank-form request that only has
            // CreateFormType set.
            SourceFormId = null;
            DataSourceType = null;
            CreateFormType = createFormType;
        }
    }
}
