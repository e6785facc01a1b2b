using System.ServiceModel;
using Obtato.Drive.Management.Interface.Container;

namespace Obtato.Drive.Management.Interface
{
    /// <summary>
    /// サービス契約
    /// </summary>
    [ServiceContract]
    public interface IManagementService
    {

        /// <summary>
        /// ドライブ管理者権限変更
        /// </summary>
        [OperationContract]
        MessageContainer UpdateYDAdminAuthority(MessageContainer request);

        /// <summary>
        /// メンバー一覧の取得
        /// </summary>
        [OperationContract]
        MessageContainer GetMemberList(MessageContainer request);


        /// <summary>
        /// ドライブユーザー利用権限更新
        /// </summary>
        [OperationContract]
        MessageContainer UpdateYDAuthority(MessageContainer request);

        /// <summary>
        /// 業務グループ一覧取得
        /// </summary>
        [OperationContract]
        MessageContainer GetBusinessGroupDataList(MessageContainer request);

        /// <summary>
        /// 業務グループメンバー取得
        /// </summary>
        [OperationContract]
        MessageContainer GetBusinessGroupMembers(MessageContainer request);


        /// <summary>
        /// データ権限を取得
        /// </summary>
        [OperationContract]
        MessageContainer GetDataPermissions(MessageContainer request);

        /// <summary>
        /// データ権限を変更
        /// </summary>
        [OperationContract]
        MessageContainer SetDataPermissions(MessageContainer request);

        /// <summary>
        /// 利用者の契約プロダクト一覧を取得
        /// </summary>
        /// <returns>契約プロダクトデータの一覧</returns>
        [OperationContract]
        MessageContainer GetMyProductList(MessageContainer request);

        /// <summary>
        /// プロダクトの登録解除
        /// </summary>
        /// <returns>解除結果</returns>
        [OperationContract]
        MessageContainer ReleaseMyProduct(MessageContainer request);

    }
}
