/*
 * Represents one invoice form layout: an identifier, a section count, and separate settings for
 * the first page and for the remaining pages. Both constructors end in the Guid overload, which
 * sets ID and creates fresh FirstPage and RestPage objects, so a new layout never starts with
 * either page null. The setters call OnPropertyChanged, inherited from LayoutBase, only when a
 * value changes.
 */
namespace Obtato.Seikyu.Model
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// 請求書用紙
    /// </summary>
    [Serializable]
    public class SectionLayout : LayoutBase, INotifyPropertyChanged
    {
        /// <summary>
        /// 区分数
        /// </summary>
        private int _SectionCount;
        /// <summary>
        /// 1ページ目の情報
        /// </summary>
        private FirstPage _FirstPage;
        /// <summary>
        /// 残りのページの情報
        /// </summary>
        private RestPage _RestPage;

        /// <summary>
        /// 請求書用紙情報クラスのインスタンスを初期化する
        /// </summary>
        public SectionLayout()
            : this(Guid.NewGuid())
        {
        }

        /// <summary>
        /// 請求書用紙情報クラスのインスタンスを初期化する
        /// </summary>
        /// <param name="id">請求書用紙情報のID</param>
        public SectionLayout(Guid id)
        {
            // The parameterless constructor passes Guid.NewGuid(), so each default-constructed
            // layout gets a distinct ID. Passing an existing Guid keeps a known identity.
            this.ID = id;
            this.FirstPage = new FirstPage();
            this.RestPage = new RestPage();
        }

        /// <summary>
        /// 区分数を取得、設定する
        /// </summary>
        public int SectionCount
        {
            get
            {
                return this._SectionCount;
            }
            set
            {
                // SectionCount is stored without validation and is not copied into either page
                // object here.
                if (this._SectionCount != value)
                {
                    this._SectionCount = value;
                    this.OnPropertyChanged("SectionCount");
                }
            }
        }
        /// <summary>
        /// 1ページ目の情報を取得、設定する
        /// </summary>
        public FirstPage FirstPage
        {
            get
            {
                return this._FirstPage;
            }
            set
            {
                // The comparison is by reference, so replacing FirstPage with another instance
                // raises the change even if its contents match.
                if (this._FirstPage != value)
                {
                    this._FirstPage = value;
                    this.OnPropertyChanged("FirstPage");
                }
            }
        }

        /// <summary>
        /// 残りのページの情報を取得、設定する
        /// </summary>
        public RestPage RestPage
        {
            get
            {
                return this._RestPage;
            }
            set
            {
                if (this._RestPage != value)
                {
                    this._RestPage = value;
                    this.OnPropertyChanged("RestPage");
                }
            }
        }
    }
}
