/*
 * Parses the process command line once, in the constructor, through the IEnvironmentManager
 * resolved from the Unity container. Only the exact form executable /lu name /lp password marks a
 * launcher boot and supplies the Hanbai login. Anything else clears IsBootLayouter. The raw
 * argument text after the executable is kept in CommandLine. IpcManager.StartClient reads FormID,
 * DateCreated, FormNo and YHLFileName to forward them to the running instance. The SetForm helpers
 * read those values from the three positions after a given index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Elvevio.Presentation.Properties;

namespace Obtato.Elvevio.Presentation
{
    /// <summary>
    /// Registered as a container singleton, so every resolver shares one parse.
    /// </summary>
    public class CommandLineManager
    {
        /// <summary>
        ///  commandline保持オブジェクト
        /// </summary>
        private IEnvironmentManager _envMgr { get; set; }

        public CommandLineManager()
        {
            this._envMgr = UnitySingleton.Container.Resolve<IEnvironmentManager>();
            this.AnalysisCommandLine();
        }

        /// <summary>
        /// テスト用コンストラクタ
        /// </summary>
        /// <param name="dummy1"></param>
        /// <param name="dummy2"></param>
        private CommandLineManager(object dummy1, object dummy2)
        {
        }

        /// <summary>
        /// コマンドラインから受け取った生の値を保持するプロパティ
        /// </summary>
        public string CommandLine { get; private set; }

        /// <summary>
        /// レイアウター起動フラグ
        /// レイアウター起動のときにTrue
        /// ログインシステム起動の場合にはfalse
        /// </summary>
        public bool IsBootLayouter { get; private set; }

        /// <summary>
        /// 各プロパティ
        /// </summary>
        public Guid? FormID { get; private set; }
        public DateTime? DateCreated { get; private set; }
        public int? FormNo { get; private set; }

        /// <summary>
        /// ログインユーザー名
        /// </summary>
        public string HanbaiLoginName { get; private set; }

        /// <summary>
        /// ログインパスワード
        /// </summary>
        public string HanbaiLoginPassword { get; private set; }

        /// <summary>
        /// 引数＜帳票ファイル名＞
        /// </summary>
        public string YHLFileName { get; private set; }

        private void AnalysisCommandLine()
        {
            var args = this._envMgr.GetCommandLineArgs();
            this.AnalysisCommandLine(args);
        }

        /// <summary>
        /// args[0] is the executable path, so Join starts at 1. For example, app /lu user1 /lp pw
        /// has five elements with /lu at 1 and /lp at 3, giving the name user1 and the password pw.
        /// app /lu user1 has three elements, so IsBootLayouter becomes false and the login stays
        /// null.
        /// </summary>
        private void AnalysisCommandLine(string[] args)
        {
            //第1引数にアプリケーションPath、以下起動時引数が入っている
            this.CommandLine = string.Join(" ", args, 1, (args.Length - 1));

            // 起動モードを初期化
            this.IsBootLayouter = true;
            var argList = new List<string>(args);

            // '/lu と '/lp がない場合はすべて無効
            if (argList.Count != 5
                || argList.ElementAt(1) != "/lu"
                || argList.ElementAt(3) != "/lp")
            {
                // ランチャーによって起動されていない場合
                this.IsBootLayouter = false;
                return;
            }

            // ランチャーによって起動された場合
            this.HanbaiLoginName = argList.ElementAt(2);
            this.HanbaiLoginPassword = argList.ElementAt(4);
        }

        /// <summary>
        /// FormIDを取得します
        /// </summary>
        /// <param name="argList"></param>
        /// <param name="index"></param>
        private void SetFormID(List<string> argList, int index)
        {
            // index is the flag's position, and the GUID is the next element. A missing element,
            // the null-marker resource, or a bad format (the Guid constructor throws) all leave
            // FormID null.
            if (argList.Count <= index + 1 || argList[index + 1] == Resources.JumpList_NullArgIdentifier)
            {
                this.FormID = null;
                return;
            }

            try
            {
                this.FormID = new Guid(argList[index + 1]);
            }
            catch
            {
                this.FormID = null;
            }
        }

        /// <summary>
        /// 作成日を取得します
        /// </summary>
        /// <param name="argList"></param>
        /// <param name="index"></param>
        private void SetFormDate(List<string> argList, int index)
        {
            // The date is two places after index and is parsed with the current culture. Missing,
            // null-marker or unparsable text gives null.
            if (argList.Count <= index + 2 || argList[index + 2] == Resources.JumpList_NullArgIdentifier)
            {
                this.DateCreated = null;
                return;
            }

            DateTime dateCreated;
            if (DateTime.TryParse(argList[index + 2], out dateCreated))
            {
                this.DateCreated = dateCreated;
                return;
            }

            this.DateCreated = null;
        }

        /// <summary>
        /// フォームNoを取得します
        /// </summary>
        /// <param name="argList"></param>
        /// <param name="index"></param>
        private void SetFormNo(List<string> argList, int index)
        {
            // The number is three places after index, so a flag at 1 reads element 4. A
            // non-integer or out-of-range value gives null.
            if (argList.Count <= index + 3 || argList[index + 3] == Resources.JumpList_NullArgIdentifier)
            {
                this.FormNo = null;
                return;
            }

            int resultInt;
            if (int.TryParse(argList[index + 3], out resultInt))
            {
                this.FormNo = resultInt;
                return;
            }

            this.FormNo = null;
        }
    }
}
