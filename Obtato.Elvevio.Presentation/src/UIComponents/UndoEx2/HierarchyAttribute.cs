/*
 * An attribute for classes and properties that only carries two settings, a TargetType in
 * StatusType and an IsListOrder flag; it has no behavior of its own.
 */
using System;

namespace Obtato.Elvevio.Presentation.UIComponents.UndoEx2
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class HierarchyAttribute : Attribute
    {
        /// <summary>
        /// Undoいた内容の展開を行わない型を取得または設定します
        /// </summary>
        public TargetType StatusType { get; set; }

        /// <summary>
        /// Listの並び順を変更したかを監視するかどうかを取得または設定します
        /// </summary>
        public bool IsListOrder { get; set; }

        public HierarchyAttribute()
        {
        }
    }
}
