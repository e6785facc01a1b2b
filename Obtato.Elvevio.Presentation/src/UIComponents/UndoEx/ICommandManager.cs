using System;
using System.Windows;

namespace Obtato.Elvevio.Presentation.UIComponents.UndoEx
{
    /// <summary>
    /// Begin and End bracket a monitoring period; Undo and Redo act on what it recorded.
    /// </summary>
    public interface ICommand : IDisposable
    {
        /// <summary>
        /// 監視の開始
        /// </summary>
        void Begin();

        /// <summary>
        /// 監視の終了
        /// </summary>
        void End();

        /// <summary>
        /// 調査結果のundo
        /// </summary>
        void Undo();

        /// <summary>
        /// 調査結果のredo
        /// </summary>
        void Redo();

        /// <summary>
        /// 編集されているか返します
        /// </summary>
        bool IsChanged { get; }
    }

    /// <summary>
    /// The manager is an ICommand itself, so it accepts the same calls. MaxCount caps the stored
    /// undo steps.
    /// </summary>
    public interface ICommandManager : ICommand, IDisposable
    {
        /// <summary>
        /// 保存するUndo最大数
        /// </summary>
        int MaxCount { get; set; }

        /// <summary>
        /// redo可能か返します
        /// </summary>
        bool CanRedo { get; }

        /// <summary>
        /// undo可能か返します
        /// </summary>
        bool CanUndo { get; }

        /// <summary>
        /// undo/redo情報の削除
        /// </summary>
        void Clear();

        /// <summary>
        /// Here ParentElement must be a FrameworkElement; UndoEx2 widens it to object.
        /// </summary>
        FrameworkElement ParentElement { get; set; }
    }
}
