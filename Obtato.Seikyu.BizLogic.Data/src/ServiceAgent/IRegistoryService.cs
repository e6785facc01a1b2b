using Microsoft.Win32;
using System;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Obtato.Seikyu.BizLogic.Data.ServiceAgent
{
    /// <summary>
    /// レジストリに対する入出力を行うサービスのインターフェース
    /// </summary>
    public interface IRegistoryService
    {
        /// <summary>
        /// ウィンドウ状態保存キーのパス名を返す。
        /// </summary>
        /// <returns>ウインドウ状態保存キーのパス名を返す。</returns>
        string WindowStateNodePath { get; }

        /// <summary>
        /// レジストリから設定を読み取り、ローカルマシン上のデータファイル読み書きパスと一致すれば、メソッドを実行する
        /// </summary>
        /// <param name="workDirectory">ローカルマシン上のデータファイル読み書きパス</param>
        /// <param name="action">ローカルマシン上のデータファイル読み書きパスがレジストリから設定を読み取ったのと一致すれば、実行させるメソッド</param>
        void SecureReadWriteData(string workDirectory, Func<string, string, string> action);

        /// <summary>
        /// Dataフォルダ用の権限チェックを行う。
        /// </summary>
        /// <exception cref="ApplicationException">フォルダのアクセス権限がない</exception>
        void CheckDataNodeRights();

        /// <summary>
        /// アクセスチェック権限のチェックを行いアプリケーションが継続可能か返す。
        /// </summary>
        /// <param name="errorLogMessage"></param>
        /// <returns>権限があるならtrue、無いならfalse</returns>
        bool CheckDataNodePermissionCheck(string errorLogMessage);

        /// <summary>
        /// Setting用の権限チェックを行う。
        /// </summary>
        /// <exception cref="ApplicationException">レジストリのアクセス権限がない</exception>
        void CheckSettingNodeRights();

        /// <summary>
        /// 指定したキーとその値を文字列として返す。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <returns>レジストリキーの値</returns>
        string ReadString(RegistoryKey key);

        /// <summary>
        /// 指定したキーとその値を数値として返す。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <returns> レジストリキーの値</returns>
        int ReadInt(RegistoryKey key);

        /// <summary>
        /// 指定したキーとその値を論理型として返す。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <returns>キーがない場合はdefault(false)、ある場合はレジストリの値</returns>
        bool ReadBool(RegistoryKey key);

        /// <summary>
        /// 列挙体として指定したキーとその値を返す。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <returns> レジストリキーの値</returns>
        T ReadEnum<T>(RegistoryKey key);

        /// <summary>
        /// 指定したキーとその値をバイト配列として返す。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <returns> レジストリキーの値</returns>
        byte[] ReadBinary(RegistoryKey key);

        /// <summary>
        /// 指定したキーとその値を文字列として返す。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <param name="val">キーがない場合default(String)、ある場合はレジストリの値</param>
        /// <returns>読込可能かどうか</returns>
        bool TryReadString(RegistoryKey key, out string val);

        /// <summary>
        /// 指定したキーとその値を数値として返す。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <param name="val">キーがない場合default(Int)、ある場合はレジストリの値</param>
        /// <returns>読込可能かどうか</returns>
        bool TryReadInt(RegistoryKey key, out int val);

        /// <summary>
        /// 指定したキーとその値を論理型として返す。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <param name="val">キーがない場合はdefault(false)、ある場合はレジストリの値</param>
        /// <returns>読込可能かどうか</returns>
        bool TryReadBool(RegistoryKey key, out bool val);

        /// <summary>
        /// 列挙体として指定したキーとその値を返す。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <param name="val">キーがない場合はdefault(T)、ある場合はレジストリの値</param>
        /// <returns>読込可能かどうか</returns>
        bool TryReadEnum<T>(RegistoryKey key, out T val);

        /// <summary>
        /// 指定したキーとその値をバイト配列として返す。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <param name="val">キーがない場合はdefault(Byte[])、ある場合はレジストリの値</param>
        /// <returns>読込可能かどうか</returns>
        bool TryReadBinary(RegistoryKey key, out byte[] val);
        /// <summary>
        /// 指定したキーとその値を文字列として設定する。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <param name="val">レジストリに設定する値</param>
        void WriteString(RegistoryKey key, string val);

        /// <summary>
        /// 指定したキーとその値を数値として設定する。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <param name="val">レジストリに設定する値</param>
        void WriteInt(RegistoryKey key, int val);

        /// <summary>
        /// 指定したキーとその値を論理型として設定する。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <param name="val">レジストリに設定する値</param>
        void WriteBool(RegistoryKey key, bool val);

        /// <summary>
        /// 指定したキーとその値を列挙体として設定する。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <param name="val">レジストリに設定する値</param>
        void WriteEnum<T>(RegistoryKey key, T val);

        /// <summary>
        /// 指定したキーとその値を文字列として設定する。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <param name="val">レジストリに設定する値</param>
        /// <returns>登録状況を返す</returns>
        bool TryWriteString(RegistoryKey key, string val);

        /// <summary>
        /// 指定したキーとその値をバイト配列として設定する。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <param name="val">レジストリに設定する値</param>
        void WriteBinary(RegistoryKey key, byte[] val);

        /// <summary>
        /// 指定したキーとその値を数値として設定する。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <param name="val">レジストリに設定する値</param>
        /// <returns>登録状況を返す</returns>
        bool TryWriteInt(RegistoryKey key, int val);

        /// <summary>
        /// 指定したキーとその値を論理型として設定する。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <param name="val">レジストリに設定する値</param>
        /// <returns>登録状況を返す</returns>
        bool TryWriteBool(RegistoryKey key, bool val);

        /// <summary>
        /// 指定したキーとその値を列挙体として設定する。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <param name="val">レジストリに設定する値</param>
        /// <returns>登録状況を返す</returns>
        bool TryWriteEnum<T>(RegistoryKey key, T val);

        /// <summary>
        /// 指定したキーとその値をバイト配列として設定する。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        /// <param name="val">レジストリに設定する値</param>
        /// <returns>登録状況を返す</returns>
        bool TryWriteBinary(RegistoryKey key, byte[] val);
        /// <summary>
        /// レジストリからフォルダー情報を削除する。
        /// </summary>
        /// <param name="key">レジストリキー</param>
        void InitializeRegistry(RegistoryKey key);

        /// <summary>
        /// 11.12.13.17レジストリを探す。(14.15.16は見つけない)
        /// </summary>
        /// <returns>14.15.16.17.18.19.20.21.22以外かつ、11.12.13があればtrue、14.15.16.17.18.19.20.21.22足が見つかればfalse</returns>
        bool IsRootKeyFound();

        /// <summary>
        /// 11系レジストリが存在するかを探す。
        /// </summary>
        /// <returns>11.13.14.15.16.17.18.19.20.21.22のレジストリを探す。</returns>
        bool Is11RootKeyFound();
        /// <summary>
        /// Each member reports whether the registry root key for that version exists; adding a new
        /// version means adding a new member.
        /// </summary>
        bool Is13RootKeyFound();
        bool Is14RootKeyFound();
        bool Is15RootKeyFound();
        bool Is16RootKeyFound();
        bool Is17RootKeyFound();
        bool Is18RootKeyFound();
        bool Is19RootKeyFound();
        bool Is20RootKeyFound();
        bool Is21RootKeyFound();
        bool Is22RootKeyFound();
        bool Is23RootKeyFound();
        bool Is24RootKeyFound();
        bool Is25RootKeyFound();
        bool Is26RootKeyFound();
        bool Is27RootKeyFound();

        /// <summary>
        /// 永続的なフォーム座標・高さ・幅情報を示す。
        /// </summary>
        /// <param name="key"></param>
        /// <returns>nullで返す</returns>
        int ReadWindowPos(RegistoryKey key);

        /// <summary>
        /// 指定されたパスのレジストリキーが既にあるかどうかを確かめる
        /// </summary>
        /// <param name="registryNode"></param>
        /// <returns>レジストリキーが存在すればTrue</returns>
        bool IsNodeFound(string registryNode);
    }
}
