/*
 * Builds an in-memory tree of KeyValue items and turns it into one JSON line for the operation
 * log. Each of the four WriteKey methods wraps its key and value in a KeyValue and appends it to
 * the element returned by GetCurrentKeyValue, which creates a root element on first use.
 * WriteStartOperationLog adds an Operation element and sends later writes into it. WriteFlush
 * serialises the root with CreateJson, hands the text to Logger.Instance, and clears root and
 * current, the only state shared between the calls, so the next write starts a new tree.
 */
using System;
using System.Collections.Generic;

using Obtato.OperationLog.Json;
using Obtato.OperationLog.Log.Operation;
using Obtato.MessageCenter.Client.Log;

namespace Obtato.OperationLog
{
	/// <summary>
	/// 製品操作ログ出力DLL連携プロキシクラス。
	/// </summary>
	public class OpeLogProxy
	{
        /// <summary>
        /// ルート要素
        /// </summary>
        private KeyValue root;

        /// <summary>
        /// 現在の書き込み先要素
        /// </summary>
        private KeyValue current;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OpeLogProxy()
        {
        }

        /// <summary>
        /// 文字列キー、文字列値を書き込む
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void WriteKeyString(string key, string value)
        {
            //キーと値の要素を作る
            KeyValue keyvalue = new KeyValue
            {
                Key = key,
                Collection = new IJsonItem[]
                {
                    new ValueObject
                    {
                        // The string is stored as given, so a null value becomes a ValueObject
                        // holding null; OperationLogger uses this to record header fields that
                        // have no value.
                        Value = value
                    }
                }
            };

            //現在の要素に追加する
            GetCurrentKeyValue().Collection.Add(keyvalue);
        }

        /// <summary>
        /// 文字列キー、浮動小数点値を書き込む
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void WriteKeyDouble(string key, double value)
        {
            //キーと値の要素を作る
            KeyValue keyvalue = new KeyValue
            {
                Key = key,
                Collection = new IJsonItem[]
                {
                    new ValueObject
                    {
                        // OperationLogger sends integer and unsigned values through here after
                        // converting them to double.
                        Value = value
                    }
                }
            };

            //現在の要素に追加する
            GetCurrentKeyValue().Collection.Add(keyvalue);
        }

        /// <summary>
        /// 文字列キー、文字列配列値を書き込む
        /// </summary>
        /// <param name="key"></param>
        /// <param name="values"></param>
        public void WriteKeyStringArray(string key, string[] values)
        {
            // 配列を作る
            IJsonItem[] collection = new IJsonItem[values.Length];

            // A null array throws at values.Length before anything is appended; an empty array
            // produces an ArrayValue with no items.
            for (var i = 0; i < values.Length; i++)
            {
                // Each element becomes its own ValueObject, so two strings give one key whose
                // ArrayValue holds two items.
                collection[i] = new ValueObject() { Value = values[i] };
            }

            //キーと配列値の要素を作る
            KeyValue keyvalue = new KeyValue
            {
                Key = key,
                Collection = new IJsonItem[]
                {
                    new ArrayValue
                    {
                        Collection = collection
                    }
                }
            };

            //現在の要素に追加する
            GetCurrentKeyValue().Collection.Add(keyvalue);
        }

        /// <summary>
        /// 文字列キー、浮動小数点配列値を書き込む
        /// </summary>
        /// <param name="key"></param>
        /// <param name="values"></param>
        public void WriteKeyDoubleArray(string key, double[] values)
        {
            // 配列を作る
            IJsonItem[] collection = new IJsonItem[values.Length];

            for (var i = 0; i < values.Length; i++)
            {
                // Same conversion as WriteKeyStringArray, one ValueObject per double.
                collection[i] = new ValueObject() { Value = values[i] };
            }

            //キーと配列値の要素を作る
            KeyValue keyvalue = new KeyValue
            {
                Key = key,
                Collection = new IJsonItem[]
                {
                    new ArrayValue
                    {
                        Collection = collection
                    }
                }
            };

            //現在の要素に追加する
            GetCurrentKeyValue().Collection.Add(keyvalue);
        }

        /// <summary>
        /// Operation要素の書き込みを開始する
        /// </summary>
        public void WriteStartOperationLog()
        {
            // Operation要素を作る

            KeyValue operationkeyvalue = new KeyValue
            {
                Key = "Operation",
                Collection = new List<IJsonItem>(),
            };

            //現在の要素に追加する
            GetCurrentKeyValue().Collection.Add(operationkeyvalue);

            //以降はOperation要素に書き込む
            current = operationkeyvalue;
        }

        /// <summary>
        /// 蓄積した内容をJSONにしてログに出力する
        /// </summary>
        public void WriteFlush()
        {
            //書き込まれた内容がなければ何もしない
            if (root == null)
            {
                // Nothing has been written since the last flush, so there is no JSON to emit and
                // the state is already clear.
                return;
            }

            // Stays null when CreateJson throws, which makes the output step below skip writing.
            string target = null;

            try
            {
                //JSON文字列を生成する
                target = root.CreateJson();
            }
            catch (Exception ex)
            {
                // A serialisation failure is reported and swallowed. The tree is still discarded
                // below, so that record is lost and not retried on the next flush.
                Obtato.MessageCenter.Client.Log.Logger.Instance.Error(
                    new MaintenanceCode(70001, 1000),
                    "製品操作ログ出力データの生成に失敗しました。",
                    ex);
            }

            // 文字列が生成された場合、ログに出力する
            if (!string.IsNullOrEmpty(target))
            {
                //改行を追加
                target += Environment.NewLine;

                // Nothing is written if the registry setting suppressed Logger, because its
                // log4net logger was never created.
                Obtato.OperationLog.Log.Operation.Logger.Instance.Log(target);
            }

            //蓄積した内容を破棄する
            root = null;

            // Clearing both fields makes the next GetCurrentKeyValue create a fresh root, so each
            // flush yields one self-contained JSON object and Operation nesting does not carry
            // over.
            current = null;
        }

        /// <summary>
        /// 現在の書き込み先要素を取得する
        /// </summary>
        /// <returns></returns>
        private KeyValue GetCurrentKeyValue()
        {
            // current only ever points at the root or at an Operation element, and both are built
            // with a List, so appended items always go to a collection that can grow.
            if (root == null || current == null)
            {
                // 空のルート要素を作る
                root = new KeyValue
                {
                    Key = "root",
                    Collection = new List<IJsonItem>(),
                };

                current = root;
            }
            // After WriteStartOperationLog this is the Operation element. Calling that method
            // again nests a second Operation inside the first, not beside it.
            return current;
        }
	}
}
