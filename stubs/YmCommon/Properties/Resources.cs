// Stand-in for YmCommon's message resources (outside code): the messages the activation manager shows.
namespace Obtato.YmCommon.Properties
{
    public static class Resources
    {
        public static string ActivateCaption { get { return "ライセンス認証"; } }

        public static string CCContact { get { return "カスタマーセンター"; } }

        public static string M001 { get { return "システム日付が正しくありません。日付を確認してください。"; } }

        public static string M002 { get { return "製品情報を読み込めません。{0}にお問い合わせください。"; } }

        public static string M003 { get { return "ライセンス認証が済んでいないため、認証解除できません。"; } }

        public static string M012 { get { return "ご契約期間がまもなく終了します。"; } }

        public static string M013 { get { return "ご契約期間は {0} に終了します。"; } }

        public static string M014 { get { return "ご契約期間が終了しています。"; } }

        public static string M016 { get { return "ライセンス認証済みではないため、認証解除できません。"; } }

        public static string M017 { get { return "この製品は認証解除の対象外です。"; } }

        public static string M021 { get { return "ライセンス認証管理でエラーが発生しました。"; } }

        public static string M030 { get { return "お使いのOSはサポートが終了します。"; } }

        public static string M030_1 { get { return "サポート対象のOSへの移行をお勧めします。"; } }

        public static string EndSupportWin10LinkText { get { return "詳しくはこちら"; } }

        public static string EndSupportWin10HelpUrl { get { return "about:blank"; } }

        public static string M_ActivationRefused { get { return "ライセンス認証できませんでした。製品はライセンス認証されていません。"; } }

        public static string M_RegistrationUnavailable { get { return "ユーザー登録を行えませんでした。"; } }
    }
}
