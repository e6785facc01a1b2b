/*
 * Backs the product-switching tab. It holds the launcher, tool-menu and common-module models it is
 * given, builds an ObtatoInformationAreaViewModel over them and forwards that area's login and
 * my-page requests to the main view model. ChangeProduct resolves the licensed code for a selected
 * product, writes both codes to the information area and calls Refresh, which raises Refreshing,
 * refreshes the area and raises Refreshed. The constructor must set ProductData and the
 * information area before its closing ChangeProduct call, which reads and writes them.
 */
namespace Obtato.MessageCenter.Client
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using Obtato.MessageCenter.Client.Model;
    using Obtato.MessageCenter.Client.Model.Launcher;
    using Obtato.MessageCenter.Client.ViewModel;
    using Obtato.MessageCenter.Client.ViewModel.Home;
    using Obtato.MessageCenter.Client.ViewModel.Selector;

    /// <summary>
    /// 製品切り替えタブ ビューモデル。
    /// </summary>
    internal class OpenProductViewModel : INotifyPropertyChanged
    {
        #region フィールド
        /// <summary>プロダクトモデル。</summary>
        private ItemsSelector selectProductData;
        #endregion

        #region プロパティ

        /// <summary>
        /// プロダクトランチャービューモデルを取得する。
        /// </summary>
        public ProductLauncherViewModel ProductLauncherViewModel { get; private set; }

        /// <summary>
        /// プロダクトツールメニュービューモデルを取得する。
        /// </summary>
        public ProductToolMenuViewModel ProductToolMenuViewModel { get; private set; }

        /// <summary>
        /// インフォメーションエリアビューモデルを取得する。
        /// </summary>
        public ObtatoInformationAreaViewModel InformationAreaViewModel { get; private set; }

        /// <summary>
        /// 共通モジュールモデルを取得する。
        /// </summary>
        public CommonModuleData CommonModuleData { get; private set; }

        /// <summary>
        /// Productモデルを取得または設定する。
        /// </summary>
        public ProductTabData ProductData { get; set; }

        /// <summary>
        /// メインビューモデルを取得する。
        /// </summary>
        protected InformationWindowViewModel MainViewModel { get; set; }

        /// <summary>
        /// 「マイページ」ボタンクリック時のコマンドを取得する。
        /// </summary>
        public DelegateCommand<string> MypageCommand { get; private set; }
        #endregion

        #region コンストラクタ

        /// <summary>
        /// 製品切り替えタブ ビューモデルを初期化する。
        /// </summary>
        /// <param name="mainViewModel">メインビューモデル</param>
        /// <param name="productData">Product(モデル)</param>
        /// <param name="productID">製品ID</param>
        /// <param name="productLauncherViewModel">プロダクトランチャービューモデル</param>
        /// <param name="productToolMenuViewModel">プロダクトツールメニュービューモデル</param>
        /// <param name="commonModuleData">共通モジュールデータ</param>
        /// <param name="obtatoMessageModel">メッセージ情報</param>
        /// <param name="myPageMessageModel">マイページメッセージ情報</param>
        public OpenProductViewModel(
            InformationWindowViewModel mainViewModel,
            ProductTabData productData,
            int? productID,
            ProductLauncherViewModel productLauncherViewModel,
            ProductToolMenuViewModel productToolMenuViewModel,
            CommonModuleData commonModuleData,
            ObtatoMessageModel obtatoMessageModel,
            MyPageMessageModel myPageMessageModel)
        {
            this.MainViewModel = mainViewModel;
            // A fresh selector per tab. productID must have a value, because the next line reads
            // productID.Value and that throws for a null id; an id absent from productData.Items
            // leaves SelectedItem null.
            this.SelectProductData = new ItemsSelector();
            //DefaultViewの絞込みがタブ表示に使われているため、最初に初期値を持たせておく
            this.SelectProductData.SelectedItem = productData.Items.FirstOrDefault(i => i.Code == productID.Value);
            // Must be set before the ChangeProduct call at the end of the constructor, which reads
            // ProductData.ProductLicenseInfo.
            this.ProductData = productData;

            this.ProductLauncherViewModel = productLauncherViewModel;
            this.ProductToolMenuViewModel = productToolMenuViewModel;

            this.CommonModuleData = commonModuleData;

            // Created before ChangeProduct, because that call sets ProductId and LicensedProductId
            // on it and Refresh calls its Refresh.
            this.InformationAreaViewModel = 
                new ObtatoInformationAreaViewModel(
                    productLauncherViewModel,
                    productToolMenuViewModel,
                    productData,
                    obtatoMessageModel,
                    myPageMessageModel,
                    this.MainViewModel, productID);
            // Handlers are attached before the initial ChangeProduct, so a request raised during
            // that first refresh already reaches the main view model.
            this.InformationAreaViewModel.LoginRequest += this.InformationAreaViewModel_LoginRequest;
            this.InformationAreaViewModel.MyPageMessageRequest += this.InformationAreaViewModel_MyPageMessageRequest;

            this.MypageCommand = new DelegateCommand<string>(this.MyPageCommand_Execute);

            //すでに選択されているタブの状態を適用
            this.ChangeProduct(productID);
        }

        /// <summary>
        /// インフォメーションエリアビューモデルのマイページメッセージ要求イベントハンドラ。
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void InformationAreaViewModel_MyPageMessageRequest(object sender, UrlEventArgs e)
        {
            // マイページメッセージ表示要求があった場合
            this.MainViewModel.OpenMyPageUrl(e.Url);
        }

        /// <summary>
        /// インフォメーションエリアビューモデルのログイン要求イベントハンドラ。
        /// </summary>
        /// <param name="sender">イベント発生元</param>
        /// <param name="e">イベント引数</param>
        private void InformationAreaViewModel_LoginRequest(object sender, EventArgs e)
        {
            // ログイン要求があった場合
            this.MainViewModel.ConfigMenuViewModel.LoginLogoutCommand.Execute();
        }

        /// <summary>
        /// 「マイページ」ボタンクリック時の処理。
        /// </summary>
        /// <param name="url">URL</param>
        private void MyPageCommand_Execute(string url = null)
        {
            // A null url, the default when no parameter is bound, is passed on unchanged.
            this.MainViewModel.OpenMyPageUrl(url);
        }

        #endregion

        #region 更新
        /// <summary>
        /// 更新完了時イベント。
        /// </summary>
        public event EventHandler Refreshed;

        /// <summary>
        /// 更新開始時イベント。
        /// </summary>
        public event EventHandler Refreshing;

        /// <summary>
        /// 更新完了時イベントを発生させる。
        /// </summary>
        private void OnRefreshed()
        {
            // With no subscriber the method returns early instead of invoking a null delegate.
            if (this.Refreshed == null)
            {
                return;
            }

            this.Refreshed(this, EventArgs.Empty);
        }

        /// <summary>
        /// 更新開始時イベントを発生させる。
        /// </summary>
        private void OnRefreshing()
        {
            if (this.Refreshing == null)
            {
                return;
            }

            this.Refreshing(this, EventArgs.Empty);
        }

        /// <summary>
        /// 更新を行う。
        /// </summary>
        public void Refresh()
        {
            // Order matters: Refreshing is raised before the area refresh and Refreshed after it;
            // if the area's Refresh throws, Refreshed is not raised.
            this.OnRefreshing();

            this.InformationAreaViewModel.Refresh();

            this.OnRefreshed();
        }
        #endregion

        /// <summary>
        /// タブを切り替える。
        /// </summary>
        /// <param name="selectedProductCode">製品コード</param>
        public void ChangeProduct(int? selectedProductCode)
        {
            // ライセンスが存在するか
            int? licensedProductCode = selectedProductCode;

            // Looks up a license entry for the selected code. An entry with Code 1235 and
            // LicensedCode 1230 gives the area ProductId 1235 and LicensedProductId 1230; with no
            // entry, both stay equal to the selected code.
            var licensed = this.ProductData.ProductLicenseInfo.FirstOrDefault(i => i.Code == selectedProductCode);

            if (licensed != null)
            {
                //ライセンスが存在する場合ライセンスされているほうの製品コードを取得
                licensedProductCode = licensed.LicensedCode;
            }

            // SelectProductData is not touched here; only the information area learns of the
            // switch.
            this.InformationAreaViewModel.ProductId = selectedProductCode;
            this.InformationAreaViewModel.LicensedProductId = licensedProductCode;

            // Every switch ends in a full refresh, so both refresh events fire.
            this.Refresh();
        }
        #region プロパティ

        /// <summary>
        /// 製品を取得する。
        /// </summary>
        public ItemsSelector SelectProductData
        {
            get
            {
                return this.selectProductData;
            }

            set
            {
                this.selectProductData = value;
                // Raised on every set, without comparing the old and new values.
                this.OnPropertyChanged("SelectProductData");
            }
        }
        #endregion

        #region INotifyPropertyChanged
        /// <summary>
        /// プロパティ変更通知イベント。
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// プロパティ変更通知イベントを発行する。
        /// </summary>
        /// <param name="propertyName">プロパティ名</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
