using System;
using System.Linq;

namespace Obtato.Seikyu.BizLogic.Data.DataSource
{
    /// <summary>
    /// DAO の基底クラスです。
    /// </summary>
    public interface IDao
    {
        /// <summary>
        /// When true, data-access errors do not raise the error dialog.
        /// </summary>
        bool SupressError { get; set; }
    }

    /// <summary>
    /// DAO ファクトリのインスタンスを生成する
    /// </summary>
    public interface IDaoFactory
    {
        /// <summary>
        /// 指定型を確認し、そのDAO型のインスタンスを生成する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// 
        /// <returns>DAO型のインスタンスを生成する</returns>
        T GetDao<T>();
    }

    /// <summary>
    /// データアクセス管理オブジェクト
    /// </summary>
    public interface IDaoManager
    {
        /// <summary>
        /// DAO を取得する
        /// </summary>
        T GetDao<T>() where T : IDao;

        /// <summary>
        /// DAO を取得する
        /// </summary>
        /// <param name="supressError">例外が発生してもエラーダイアログを表示しない場合はtrue</param>
        T GetDao<T>(bool supressError) where T : IDao;

        /// <summary>
        /// トランザクションを開始する
        /// </summary>
        /// <param name="action">トランザクションを開始するアクション</param>
        void Transaction(Action<IDaoFactory> action);
    }
 
    /// <summary>
    /// ドメインモデル基本クラス DAO の取得に使用します。
    /// </summary>
    /// <typeparam name="T">ドメインモデル型</typeparam>
    public interface IDao<T> : IDao
    {
        /// <summary>
        /// 指定条件に対応するドメインモデルのクエリを取得する
        /// 下記の場合は値は取得できません。
        /// 1.クエリをローカル変数に格納して、そのローカル変数で再取得、Toリスト、Firstを実行
        ///   表示時は取れているが、例外が発生し　try catchで捕まえて、エラーメッセージを表示する操作しているため
        ///   下記のようにすれば値は取得できる。
        /// void Binding()
        ///            {
        ///                try
        ///                {                   
        ///                    var aa = ListModel.Where(x => x.FormVersion == _Version);
        ///                    _BindingData = new ObservableCollection<AddressForm>(aa);
        ///                    ApplicationCommands.CheckDataAccessStatus.Execute(null, null);
        ///                   … 省略
        ///            }   
        /// 　　　　   /// </summary>
        /// <returns>DBにより未評価のドメインモデルのクエリ</returns>
        /// 2.クラス外に返す
        /// 3.クラス内でIQueryblを使用し、その後に切り替える
        IQueryable<T> GetQuery();

        /// <summary>
        /// ドメインモデルを作成する
        /// </summary>
        /// <param name="model">作成するドメインモデル</param>
        void Create(T model);

        /// <summary>
        /// ドメインモデルを更新する
        /// </summary>
        /// <param name="model">更新するドメインモデル</param>
        void Update(T model);

        /// <summary>
        /// ドメインモデルを削除する
        /// </summary>
        /// <param name="model">削除するドメインモデル</param>
        void Delete(T model);
    }
}
