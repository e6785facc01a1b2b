/*
 * Moves one stored text value between the first CourierFormSetting database row and a file. Load
 * writes the row's Data to the file, or creates an empty row when none exists, and Save reads the
 * file back into that row. Save depends on a row existing, which Load creates when the table is
 * empty, so Load must have run against the same database first.
 */
using System;
using System.IO;
using System.Linq;
using Unity;
using Obtato.Seikyu.BizLogic.Data.DataSource;
using Obtato.Seikyu.BizLogic.DI;
using Obtato.Seikyu.Model;

namespace Obtato.Seikyu.BizLogic.Data
{
    /// <summary>
    /// 送り状送付先情報記号番号XMLデータマネージャー
    /// </summary>
    public class InvoiceInfoXMLManager
    {
        /// <summary>
        /// 送り状送付先情報記号番号XMLをLoadする
        /// </summary>
        public static void Load(string filePath)
        {
            //ファイルがなければ、Readすると例外が返ってくる。
            ICourierFormSettingDao courierformSettingDao =
                UnitySingleton.Container.Resolve<IDaoManager>().GetDao<ICourierFormSettingDao>();

            // Only the first row returned by the query is used; any others are left untouched.
            CourierFormSetting courierformSetting =
                courierformSettingDao.GetQuery().AsEnumerable().Take(1).FirstOrDefault();
            try
            {

                if (courierformSetting != null)
                {
                    // Overwrites any existing file at filePath.
                    using (var sw = new StreamWriter(filePath))
                    {
                        sw.Write(courierformSetting.Data);
                    }

                }
                else
                {
                    //レコードがなかったら新規でNew Row　作る
                    CourierFormSetting courierformSetting1 = new CourierFormSetting
                    {
                        Data = string.Empty
                    };

                    // The new row is stored but no file is written, so filePath keeps whatever
                    // content it had, or still does not exist.
                    courierformSettingDao.Create(courierformSetting1);
                }
            }
            catch (Exception)
            {

                throw;
            }


        }

        public static void Save(string filePath)
        {

            //送り状の記号番号　ファイルを開ける　
            string str = string.Empty;
            try
            {
                using (var sr = new StreamReader(filePath))
                {
                    str = sr.ReadToEnd();
                }
            }
            catch (IOException)
            {
                // Any IOException, including a missing file or folder, leaves the database
                // untouched.
                return;
            }


            ICourierFormSettingDao courierformSetteingDao =
                UnitySingleton.Container.Resolve<IDaoManager>().GetDao<ICourierFormSettingDao>();

            CourierFormSetting courierformSetting =
                courierformSetteingDao.GetQuery().AsEnumerable().Take(1).FirstOrDefault();
            courierformSetting.Data = str;
            courierformSetteingDao.Update(courierformSetting);
        }
    }
}
