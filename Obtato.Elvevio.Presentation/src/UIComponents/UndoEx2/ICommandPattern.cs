using System;
using System.Windows.Controls;
using System.Windows;

namespace Obtato.Elvevio.Presentation.UIComponents.UndoEx2
{
    public enum TargetType
    {
        Ignore,
        Stop,
        Advance
    }

    /// <summary>
    /// Adds Inspection to the UndoEx form, so each command can report whether an element is a
    /// target.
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
        /// 監視対象か調べる
        /// </summary>
        bool Inspection(object element);
    }

    /// <summary>
    /// IsChanged is defined on the child here, not on ICommand, together with the Parent command.
    /// </summary>
    public interface ICommandChild : ICommand, IDisposable
    {
        /// <summary>
        /// 編集されているか返します
        /// </summary>
        bool IsChanged { get; }

        /// <summary>
        /// 親のコマンド
        /// </summary>
        ICommand Parent { get; }
    }

    /// <summary>
    /// Unlike UndoEx, this manager exposes IsBegin, and its ParentElement can be any object.
    /// </summary>
    public interface ICommandManager : ICommand, IDisposable
    {
        /// <summary>
        /// 現在の状態
        /// </summary>
        bool IsBegin { get; }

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
        /// モニタする対象
        /// </summary>
        object ParentElement { get; set; }
    }
}
