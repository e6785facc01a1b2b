/*
 * Maps fixed product GUIDs to ProductInfoItem records, each holding a numeric code, an
 * ObtatoGeneration, a category string, a display name and FAQ version codes. The private
 * constructor builds the whole dictionary once, the first time Instance is read, and every later
 * read returns that same object and dictionary. Rows cover generations 15 through 27 plus one
 * entry with no generation. Generation 14 has no rows here; Obtato14InfoConverter builds those
 * items from a category and a module ID. The Table setter is private, but the Dictionary it
 * returns can still be changed, and any change is seen through every use of Instance.
 */
using System;
using System.Collections.Generic;

namespace Obtato.MessageCenter.Client.Model.Launcher
{
    /// <summary>
    /// Holds one shared lookup. The constructor is private, so Instance is the only way to get a
    /// table, and nothing else in this class assigns Table after construction.
    /// </summary>
    internal sealed class GuidTable
    {
        /// <summary>
        /// Null until Instance is first read; after that it keeps the one GuidTable, as nothing
        /// here resets it.
        /// </summary>
        static GuidTable instance;

        /// <summary>
        /// FAQ version codes handed to ProductInfoItem as faqVersionCode or additionalFaq. The
        /// Payroll, Kyuyo, Hanbai, Seikyu and Kokyaku constants are used by name from generation 16
        /// on. The Kaikei rows pass "12002", "18001" and "12000" as literals, which equal the
        /// Kaikei, Aoiro and Smart constants.
        /// </summary>
        private const string DesktopSmartFaqVersionCode = "12000";
        private const string DesktopKaikeiFaqVersionCode = "12002";
        /// <summary>
        /// "18001" is the faqVersionCode of every やよいの青色申告 row, the Kaikei codes ending in 0 from
        /// generation 16 on.
        /// </summary>
        private const string DesktopAoiroFaqVersionCode = "18001";
        /// <summary>
        /// Goes to the 弥生給与 rows and DesktopKyuyoFaqVersionCode to the やよいの給与計算 rows, so the two
        /// products of a Kyuyo pair get different FAQ codes.
        /// </summary>
        private const string DesktopPayrollFaqVersionCode = "14002";
        private const string DesktopKyuyoFaqVersionCode = "19001";
        private const string DesktopHanbaiFaqVersionCode = "13002";
        private const string DesktopSeikyuFaqVersionCode = "16002";
        private const string DesktopKokyakuFaqVersionCode = "15002";

        /// <summary>
        /// Returns the shared table, running the constructor and its dictionary fill only on the
        /// call that finds instance null.
        /// </summary>
        public static GuidTable Instance
        {
            get
            {
                if (instance == null)
                {
                    // Runs the constructor, which adds every row below. If two rows share a GUID,
                    // Dictionary.Add throws ArgumentException, the assignment never happens and
                    // instance stays null, so the next read of Instance tries again and throws
                    // again.
                    instance = new GuidTable();
                }
                return instance;
            }
        }

        /// <value>The table.</value>
        public Dictionary<Guid, ProductInfoItem> Table { get; private set; }

        /// <summary>
        /// Fills Table with one Add per product, grouped under the generation-number comments. Keys
        /// are parsed from braced GUID strings. The rows added here are the only content Table
        /// holds when Instance returns it.
        /// </summary>
        GuidTable()
        {
            Table = new Dictionary<Guid, ProductInfoItem>();

            // Generation 15 rows pass null as faqVersionCode and leave additionalFaq at its
            // default of null. Items from this generation therefore carry no FAQ codes, like the
            // generation 14 items built by Obtato14InfoConverter.
            Table.Add(new Guid("{00C04335-55FD-4608-90BC-8F4DC63FC732}"),
                    new ProductInfoItem(1216, ObtatoGeneration.Obtato15, "Kaikei21", "弥生会計 15", null));

            // Kaikei and Kyuyo each have a pair per generation. One code ends in 0, and the other
            // ends in 6 for Kaikei or 2 for Kyuyo, each with its own display name.
            // Obtato14InfoConverter splits generation 14 on the same last digit.
            Table.Add(new Guid("{C5431A0C-EF8D-4B07-A0DF-4154F699E888}"),
                    new ProductInfoItem(1210, ObtatoGeneration.Obtato15, "Kaikei21", "やよいの青色申告 15", null));

            // Kyuyo category suffixes run three above the generation, and codes step by 10 per
            // generation: Kyuyo18 with 3182/3180 here for 15, Kyuyo30 with 3302/3300 for 27.
            Table.Add(new Guid("{A73F7495-EE46-43F1-9F5D-3E72821D2097}"),
                    new ProductInfoItem(3182, ObtatoGeneration.Obtato15, "Kyuyo18", "弥生給与 15", null));

            Table.Add(new Guid("{FAD7B640-4197-4E00-905B-4C5D148CCCD4}"),
                    new ProductInfoItem(3180, ObtatoGeneration.Obtato15, "Kyuyo18", "やよいの給与計算 15", null));

            // Hanbai codes end in 5 and grow by 10 per generation, from 2185 for 15 to 2305 for
            // 27. The category suffix runs three above the generation, so 15 gives Hanbai18.
            Table.Add(new Guid("{4B73AC58-31A0-4BF6-908A-6C51A6AC57FD}"),
                    new ProductInfoItem(2185, ObtatoGeneration.Obtato15, "Hanbai18", "弥生販売 15", null));

            // The Seikyu suffix equals the generation number, and the code is 5000 plus ten times
            // the generation: 15 gives Seikyu15 and 5150, and 27 gives Seikyu27 and 5270.
            Table.Add(new Guid("{6DA3F06D-0578-4736-88B4-9058619D5519}"),
                    new ProductInfoItem(5150, ObtatoGeneration.Obtato15, "Seikyu15", "やよいの見積・納品・請求書 15", null));

            // Kokyaku codes end in 1, and the category suffix is six below the generation, so 15
            // gives 4091 and Kokyaku9.
            Table.Add(new Guid("{B55131D0-48BA-4892-8BDB-42BD13AEB407}"),
                    new ProductInfoItem(4091, ObtatoGeneration.Obtato15, "Kokyaku9", "やよいの顧客管理 15", null));


            // 16

            Table.Add(new Guid("{D9F79542-C150-47FA-A0A5-953C41E57CED}"),
                    new ProductInfoItem(1226, ObtatoGeneration.Obtato16, "Kaikei22", "弥生会計 16",  "12002", new string[] { "12000" }));

            // From generation 16 on, each Kaikei pair lists the same additionalFaq {"12000"} but
            // differs in faqVersionCode: "12002" for the 弥生会計 row and "18001" for this やよいの青色申告
            // row. Every row builds its own new array, so no two items share one.
            Table.Add(new Guid("{8A19AF08-489A-4F08-B05B-8D0F17E45F5A}"),
                    new ProductInfoItem(1220, ObtatoGeneration.Obtato16, "Kaikei22", "やよいの青色申告 16",  "18001", new string[] { "12000" }));

            // From generation 16 on, every row except the Kaikei ones passes one FAQ constant and
            // no additional list, so AdditionalFaqVersionCode stays null for them.
            Table.Add(new Guid("{24CBFD23-09F6-4C28-81EF-7F0CA9282563}"),
                    new ProductInfoItem(3192, ObtatoGeneration.Obtato16, "Kyuyo19", "弥生給与 16", DesktopPayrollFaqVersionCode));

            Table.Add(new Guid("{3D45BD91-21BD-4244-AAD1-38032666D875}"),
                    new ProductInfoItem(3190, ObtatoGeneration.Obtato16, "Kyuyo19", "やよいの給与計算 16", DesktopKyuyoFaqVersionCode));

            Table.Add(new Guid("{D602EA7B-1383-48C5-B953-89D4A6A5F9D1}"),
                    new ProductInfoItem(2195, ObtatoGeneration.Obtato16, "Hanbai19", "弥生販売 16", DesktopHanbaiFaqVersionCode));

            Table.Add(new Guid("{EFEB1A6E-B192-4F2D-B422-DEE8BC3C1A86}"),
                    new ProductInfoItem(5160, ObtatoGeneration.Obtato16, "Seikyu16", "やよいの見積・納品・請求書 16", DesktopSeikyuFaqVersionCode));

            Table.Add(new Guid("{E1368B33-0DA2-4460-A8B3-BAF2D8AB53FC}"),
                    new ProductInfoItem(4101, ObtatoGeneration.Obtato16, "Kokyaku10", "やよいの顧客管理 16", DesktopKokyakuFaqVersionCode));


            // 17

            Table.Add(new Guid("{6440473F-7AA5-4B3A-A03B-9C6ACEEDE30B}"),
                    new ProductInfoItem(1236, ObtatoGeneration.Obtato17, "Kaikei23", "弥生会計 17",  "12002", new string[] { "12000" }));

            // The Kaikei suffix is six above the generation, and codes step by 10 per generation:
            // Kaikei23 with 1236/1230 for 17, Kaikei33 with 1336/1330 for 27.
            Table.Add(new Guid("{8602F7D1-F739-4CD9-BE6F-C5FAACFBEC4B}"),
                    new ProductInfoItem(1230, ObtatoGeneration.Obtato17, "Kaikei23", "やよいの青色申告 17",  "18001", new string[] { "12000" }));

            // The lower-case hex in this key and the next parses to the same Guid value that upper
            // case would, so lookups with either case match.
            Table.Add(new Guid("{5E48D68F-31DD-4f04-808F-CBB51763C02D}"),
                    new ProductInfoItem(3202, ObtatoGeneration.Obtato17, "Kyuyo20", "弥生給与 17", DesktopPayrollFaqVersionCode));

            Table.Add(new Guid("{344559D9-E754-46c6-800D-4BF7359E3E6A}"),
                    new ProductInfoItem(3200, ObtatoGeneration.Obtato17, "Kyuyo20", "やよいの給与計算 17", DesktopKyuyoFaqVersionCode));

            Table.Add(new Guid("{5A9CD3E2-A37D-45FB-93C9-4E07232ADD44}"),
                    new ProductInfoItem(2205, ObtatoGeneration.Obtato17, "Hanbai20", "弥生販売 17", DesktopHanbaiFaqVersionCode));

            Table.Add(new Guid("{604533F5-8AFC-4121-A2FE-463C1D9F6B2F}"),
                    new ProductInfoItem(5170, ObtatoGeneration.Obtato17, "Seikyu17", "やよいの見積・納品・請求書 17", DesktopSeikyuFaqVersionCode));

            Table.Add(new Guid("{73D2C7EC-81A7-4F17-B5D1-345D1330A45E}"),
                    new ProductInfoItem(4111, ObtatoGeneration.Obtato17, "Kokyaku11", "やよいの顧客管理 17", DesktopKokyakuFaqVersionCode));


            // 18

            Table.Add(new Guid("{006E67D0-6E82-4F85-BE5D-428C89C85112}"),
                    new ProductInfoItem(1246, ObtatoGeneration.Obtato18, "Kaikei24", "弥生会計 18",  "12002", new string[] { "12000" }));

            Table.Add(new Guid("{7B86CFB4-5983-476A-89C6-98D0A24FF15E}"),
                    new ProductInfoItem(1240, ObtatoGeneration.Obtato18, "Kaikei24", "やよいの青色申告 18",  "18001", new string[] { "12000" }));

            Table.Add(new Guid("{1CE324DD-5F02-432D-B5A2-5EFA1E057B6A}"),
                    new ProductInfoItem(3212, ObtatoGeneration.Obtato18, "Kyuyo21", "弥生給与 18", DesktopPayrollFaqVersionCode));

            Table.Add(new Guid("{63632E28-E206-4670-BF57-CFD5816BB7A5}"),
                    new ProductInfoItem(3210, ObtatoGeneration.Obtato18, "Kyuyo21", "やよいの給与計算 18", DesktopKyuyoFaqVersionCode));

            Table.Add(new Guid("{B606E52C-3A7B-4681-974A-ACC7D0BBECAE}"),
                    new ProductInfoItem(2215, ObtatoGeneration.Obtato18, "Hanbai21", "弥生販売 18", DesktopHanbaiFaqVersionCode));

            Table.Add(new Guid("{E8F72CED-2CEF-4060-8B70-091A14E27AE7}"),
                    new ProductInfoItem(5180, ObtatoGeneration.Obtato18, "Seikyu18", "やよいの見積・納品・請求書 18", DesktopSeikyuFaqVersionCode));

            Table.Add(new Guid("{6A522D63-C5DD-4F40-AFB1-6A3200EC683D}"),
                    new ProductInfoItem(4121, ObtatoGeneration.Obtato18, "Kokyaku12", "やよいの顧客管理 18", DesktopKokyakuFaqVersionCode));


            // 19

            Table.Add(new Guid("{0B85E730-9E8E-4838-8E27-E7D07AF3C9E9}"),
                    new ProductInfoItem(1256, ObtatoGeneration.Obtato19, "Kaikei25", "弥生会計 19",  "12002", new string[] { "12000" }));

            Table.Add(new Guid("{67CD55B9-601A-406E-B88F-8348CD8A7A9A}"),
                    new ProductInfoItem(1250, ObtatoGeneration.Obtato19, "Kaikei25", "やよいの青色申告 19",  "18001", new string[] { "12000" }));

            Table.Add(new Guid("{DC06536C-AE4E-4797-B8D8-840E2B406689}"),
                    new ProductInfoItem(3222, ObtatoGeneration.Obtato19, "Kyuyo22", "弥生給与 19", DesktopPayrollFaqVersionCode));

            Table.Add(new Guid("{1430534F-4626-42A6-BA10-46B0EAE53E34}"),
                    new ProductInfoItem(3220, ObtatoGeneration.Obtato19, "Kyuyo22", "やよいの給与計算 19", DesktopKyuyoFaqVersionCode));

            Table.Add(new Guid("{B9677B49-0FEC-4D84-A33F-F31A3F820EE4}"),
                    new ProductInfoItem(2225, ObtatoGeneration.Obtato19, "Hanbai22", "弥生販売 19", DesktopHanbaiFaqVersionCode));

            Table.Add(new Guid("{A93682E1-5069-40A0-A3DF-4CADD217473A}"),
                    new ProductInfoItem(5190, ObtatoGeneration.Obtato19, "Seikyu19", "やよいの見積・納品・請求書 19", DesktopSeikyuFaqVersionCode));

            Table.Add(new Guid("{1178B80F-74B0-43E5-82B4-3E559B9D9B5F}"),
                    new ProductInfoItem(4131, ObtatoGeneration.Obtato19, "Kokyaku13", "やよいの顧客管理 19", DesktopKokyakuFaqVersionCode));


            // 20

            Table.Add(new Guid("{BA9DD902-01F4-4897-A810-CCA763DCA850}"),
                    new ProductInfoItem(1266, ObtatoGeneration.Obtato20, "Kaikei26", "弥生会計 20",  "12002", new string[] { "12000" }));

            // Worked step for generation 20: Kaikei code 1216 plus 5 × 10 gives 1266 for this
            // pair's other row and 1260 here, and the suffix 20 + 6 gives Kaikei26.
            Table.Add(new Guid("{9E6E52FA-C3FE-44C9-930C-8471DD7EB1A6}"),
                    new ProductInfoItem(1260, ObtatoGeneration.Obtato20, "Kaikei26", "やよいの青色申告 20",  "18001", new string[] { "12000" }));

            Table.Add(new Guid("{5975626E-ECDC-40ED-809B-CAFDCED52CA3}"),
                    new ProductInfoItem(3232, ObtatoGeneration.Obtato20, "Kyuyo23", "弥生給与 20", DesktopPayrollFaqVersionCode));

            Table.Add(new Guid("{9052E1B8-66C8-443D-A4A0-48D32218BA58}"),
                    new ProductInfoItem(3230, ObtatoGeneration.Obtato20, "Kyuyo23", "やよいの給与計算 20", DesktopKyuyoFaqVersionCode));

            Table.Add(new Guid("{B5869C62-8D76-49BF-8056-B4EA673B509B}"),
                    new ProductInfoItem(2235, ObtatoGeneration.Obtato20, "Hanbai23", "弥生販売 20", DesktopHanbaiFaqVersionCode));

            Table.Add(new Guid("{A670FF00-9D2E-4F3F-9899-80532A75472C}"),
                    new ProductInfoItem(5200, ObtatoGeneration.Obtato20, "Seikyu20", "やよいの見積・納品・請求書 20", DesktopSeikyuFaqVersionCode));

            Table.Add(new Guid("{461A5FFB-2888-4B86-B68C-2EC5860535EF}"),
                    new ProductInfoItem(4141, ObtatoGeneration.Obtato20, "Kokyaku14", "やよいの顧客管理 20", DesktopKokyakuFaqVersionCode));


            // 21


            Table.Add(new Guid("{356A45C4-F44E-4881-A6B2-CE22CE5E9383}"),
                    new ProductInfoItem(1276, ObtatoGeneration.Obtato21, "Kaikei27", "弥生会計 21",  "12002", new string[] { "12000" }));

            Table.Add(new Guid("{5A31A18F-4E74-4350-8FF5-FC05D6C2BB0C}"),
                    new ProductInfoItem(1270, ObtatoGeneration.Obtato21, "Kaikei27", "やよいの青色申告 21",  "18001", new string[] { "12000" }));

            Table.Add(new Guid("{8CDCFC08-A9D5-4E05-BBCA-B6F56287390E}"),
                    new ProductInfoItem(3242, ObtatoGeneration.Obtato21, "Kyuyo24", "弥生給与 21", DesktopPayrollFaqVersionCode));

            Table.Add(new Guid("{76762A3B-C5A3-4C8A-ADA7-188AF2906F6C}"),
                    new ProductInfoItem(3240, ObtatoGeneration.Obtato21, "Kyuyo24", "やよいの給与計算 21", DesktopKyuyoFaqVersionCode));

            Table.Add(new Guid("{DBDC1C81-FFB1-4ACE-8B0E-2168AC8A65FA}"),
                    new ProductInfoItem(2245, ObtatoGeneration.Obtato21, "Hanbai24", "弥生販売 21", DesktopHanbaiFaqVersionCode));

            Table.Add(new Guid("{1BFAC5F5-9E9F-4B9D-A2DB-B56A6B49DB32}"),
                    new ProductInfoItem(5210, ObtatoGeneration.Obtato21, "Seikyu21", "やよいの見積・納品・請求書 21", DesktopSeikyuFaqVersionCode));

            Table.Add(new Guid("{2777C1A9-4940-4A81-921B-B86216775519}"),
                    new ProductInfoItem(4151, ObtatoGeneration.Obtato21, "Kokyaku15", "やよいの顧客管理 21", DesktopKokyakuFaqVersionCode));


            // 22

            Table.Add(new Guid("{8164FDB1-D2DB-43C3-9AAB-667E147B8B05}"),
                    new ProductInfoItem(1286, ObtatoGeneration.Obtato22, "Kaikei28", "弥生会計 22",  "12002", new string[] { "12000" }));

            Table.Add(new Guid("{FBC8CA0D-9DA3-4F0A-9881-4D69A0C73453}"),
                    new ProductInfoItem(1280, ObtatoGeneration.Obtato22, "Kaikei28", "やよいの青色申告 22",  "18001", new string[] { "12000" }));

            Table.Add(new Guid("{B77F8E7A-5A13-4E4B-B035-69CEB92A7651}"),
                    new ProductInfoItem(3252, ObtatoGeneration.Obtato22, "Kyuyo25", "弥生給与 22", DesktopPayrollFaqVersionCode));

            Table.Add(new Guid("{6814483F-24A0-48A9-9BF9-50AAE55431CB}"),
                    new ProductInfoItem(3250, ObtatoGeneration.Obtato22, "Kyuyo25", "やよいの給与計算 22", DesktopKyuyoFaqVersionCode));

            Table.Add(new Guid("{6C816BEA-5717-40B3-828F-FBCC084E0D76}"),
                    new ProductInfoItem(2255, ObtatoGeneration.Obtato22, "Hanbai25", "弥生販売 22", DesktopHanbaiFaqVersionCode));

            Table.Add(new Guid("{FCDFC33C-595E-47A2-95DA-91E9D21FAA92}"),
                    new ProductInfoItem(5220, ObtatoGeneration.Obtato22, "Seikyu22", "やよいの見積・納品・請求書 22", DesktopSeikyuFaqVersionCode));

            Table.Add(new Guid("{42A8DBF7-A3A4-40F7-B045-520FD8E411ED}"),
                    new ProductInfoItem(4161, ObtatoGeneration.Obtato22, "Kokyaku16", "やよいの顧客管理 22", DesktopKokyakuFaqVersionCode));


            // 23

            Table.Add(new Guid("{C887B885-6952-4404-A65C-1ACA9A4E1082}"),
                    new ProductInfoItem(1296, ObtatoGeneration.Obtato23, "Kaikei29", "弥生会計 23",  "12002", new string[] { "12000" }));

            Table.Add(new Guid("{0B80F310-1337-457D-B7BE-2C38845F665D}"),
                    new ProductInfoItem(1290, ObtatoGeneration.Obtato23, "Kaikei29", "やよいの青色申告 23",  "18001", new string[] { "12000" }));

            Table.Add(new Guid("{40B6C1C3-625A-4CE6-ABC4-ACBCB05AAC9B}"),
                    new ProductInfoItem(3262, ObtatoGeneration.Obtato23, "Kyuyo26", "弥生給与 23", DesktopPayrollFaqVersionCode));

            Table.Add(new Guid("{10560E5A-F49A-435A-B321-C4F287C419D2}"),
                    new ProductInfoItem(3260, ObtatoGeneration.Obtato23, "Kyuyo26", "やよいの給与計算 23", DesktopKyuyoFaqVersionCode));

            Table.Add(new Guid("{CE8FA472-F9E8-40D1-B051-6254056402F9}"),
                    new ProductInfoItem(2265, ObtatoGeneration.Obtato23, "Hanbai26", "弥生販売 23", DesktopHanbaiFaqVersionCode));

            Table.Add(new Guid("{9334ACBF-C4D7-4F68-829A-4999C2D5A22F}"),
                    new ProductInfoItem(5230, ObtatoGeneration.Obtato23, "Seikyu23", "やよいの見積・納品・請求書 23", DesktopSeikyuFaqVersionCode));

            Table.Add(new Guid("{0364306D-2DDE-4513-82BA-F64974F38FB0}"),
                    new ProductInfoItem(4171, ObtatoGeneration.Obtato23, "Kokyaku17", "やよいの顧客管理 23", DesktopKokyakuFaqVersionCode));

            // 24
            Table.Add(new Guid("{9F058DA6-6A8F-462A-AF00-4741D06910C8}"),
                    new ProductInfoItem(1306, ObtatoGeneration.Obtato24, "Kaikei30", "弥生会計 24",  "12002", new string[] { "12000" }));

            Table.Add(new Guid("{73C36B3F-6D2C-4D98-943A-D3F1846ADC23}"),
                    new ProductInfoItem(1300, ObtatoGeneration.Obtato24, "Kaikei30", "やよいの青色申告 24",  "18001", new string[] { "12000" }));

            Table.Add(new Guid("{C8B0CBFC-F81C-4E04-838F-D9C6302530DE}"),
                    new ProductInfoItem(3272, ObtatoGeneration.Obtato24, "Kyuyo27", "弥生給与 24", DesktopPayrollFaqVersionCode));

            Table.Add(new Guid("{D116309E-9EB5-4E78-87FE-58F274F07752}"),
                    new ProductInfoItem(3270, ObtatoGeneration.Obtato24, "Kyuyo27", "やよいの給与計算 24", DesktopKyuyoFaqVersionCode));

            Table.Add(new Guid("{8F15402E-53C7-4F4E-AC3E-B5CC516B7F14}"),
                    new ProductInfoItem(2275, ObtatoGeneration.Obtato24, "Hanbai27", "弥生販売 24", DesktopHanbaiFaqVersionCode));

            Table.Add(new Guid("{B2012B0F-04CA-481F-9D44-21ACAAA2F1F8}"),
                    new ProductInfoItem(5240, ObtatoGeneration.Obtato24, "Seikyu24", "やよいの見積・納品・請求書 24", DesktopSeikyuFaqVersionCode));

            Table.Add(new Guid("{28233C2F-089B-4BBC-9C38-3461A3F13B1A}"),
                    new ProductInfoItem(4181, ObtatoGeneration.Obtato24, "Kokyaku18", "やよいの顧客管理 24", DesktopKokyakuFaqVersionCode));

            // 25
            Table.Add(new Guid("{632D389B-46F6-45C8-8F7E-30EC1AAEA4C1}"),
                    new ProductInfoItem(1316, ObtatoGeneration.Obtato25, "Kaikei31", "弥生会計 25",  "12002", new string[] { "12000" }));

            // Generation 25 is the last with all seven rows (two Kaikei, two Kyuyo, Hanbai,
            // Seikyu, Kokyaku), the same set that generations 15 to 24 have.
            Table.Add(new Guid("{BDB6BC7D-102D-4ECB-BF96-4774597997AE}"),
                    new ProductInfoItem(1310, ObtatoGeneration.Obtato25, "Kaikei31", "やよいの青色申告 25",  "18001", new string[] { "12000" }));

            Table.Add(new Guid("{89089695-C1DD-4D5A-A140-B8A1EA018FB2}"),
                    new ProductInfoItem(3282, ObtatoGeneration.Obtato25, "Kyuyo28", "弥生給与 25", DesktopPayrollFaqVersionCode));

            Table.Add(new Guid("{D783895E-C35F-4A11-8A46-78D9630C60F1}"),
                    new ProductInfoItem(3280, ObtatoGeneration.Obtato25, "Kyuyo28", "やよいの給与計算 25", DesktopKyuyoFaqVersionCode));

            Table.Add(new Guid("{98A7C2B9-93FF-43D4-BCE9-33754145188F}"),
                    new ProductInfoItem(2285, ObtatoGeneration.Obtato25, "Hanbai28", "弥生販売 25", DesktopHanbaiFaqVersionCode));

            Table.Add(new Guid("{F80D2ECA-D125-4E64-A334-B9BF491C32E8}"),
                    new ProductInfoItem(5250, ObtatoGeneration.Obtato25, "Seikyu25", "やよいの見積・納品・請求書 25", DesktopSeikyuFaqVersionCode));

            // This is the last Kokyaku row. No item has a Kokyaku category for generations 26 or
            // 27.
            Table.Add(new Guid("{025B2E27-8C9A-46E0-9B94-9975867F44D0}"),
                    new ProductInfoItem(4191, ObtatoGeneration.Obtato25, "Kokyaku19", "やよいの顧客管理 25", DesktopKokyakuFaqVersionCode));

            // 26
            Table.Add(new Guid("{FE156A5C-A670-48FD-B2E1-3B7C837D1973}"),
                    new ProductInfoItem(1326, ObtatoGeneration.Obtato26, "Kaikei32", "弥生会計 26",  "12002", new string[] { "12000" }));

            // Generation 26 has six rows, because no Kokyaku row follows the Seikyu one.
            Table.Add(new Guid("{D07D2153-7ED9-4DCA-8596-EBA556C5E6B7}"),
                    new ProductInfoItem(1320, ObtatoGeneration.Obtato26, "Kaikei32", "やよいの青色申告 26",  "18001", new string[] { "12000" }));

            Table.Add(new Guid("{44043B44-E434-419C-9532-181D198A5CEF}"),
                    new ProductInfoItem(3292, ObtatoGeneration.Obtato26, "Kyuyo29", "弥生給与 26", DesktopPayrollFaqVersionCode));

            Table.Add(new Guid("{FDCAB3AC-E759-4F43-9977-316376D06CC7}"),
                    new ProductInfoItem(3290, ObtatoGeneration.Obtato26, "Kyuyo29", "やよいの給与計算 26", DesktopKyuyoFaqVersionCode));

            Table.Add(new Guid("{3FC851E8-ED30-48D4-90F0-ABFDCCF4F785}"),
                    new ProductInfoItem(2295, ObtatoGeneration.Obtato26, "Hanbai29", "弥生販売 26", DesktopHanbaiFaqVersionCode));

            Table.Add(new Guid("{0946FA8B-604D-4F86-89AE-FD7FD2DDF572}"),
                    new ProductInfoItem(5260, ObtatoGeneration.Obtato26, "Seikyu26", "やよいの見積・納品・請求書 26", DesktopSeikyuFaqVersionCode));

            // 27

            Table.Add(new Guid("{D08F8883-42AD-40E5-887C-A1F83F0320AE}"),
                    new ProductInfoItem(1336, ObtatoGeneration.Obtato27, "Kaikei33", "弥生会計 27",  "12002", new string[] { "12000" }));

            // Generation 27 is the newest generation in the table. For any GUID not listed,
            // Table[guid] throws KeyNotFoundException, while TryGetValue returns false.
            Table.Add(new Guid("{F31CEC26-DD0D-4294-96DE-ECB8808576E2}"),
                    new ProductInfoItem(1330, ObtatoGeneration.Obtato27, "Kaikei33", "やよいの青色申告 27",  "18001", new string[] { "12000" }));

            Table.Add(new Guid("{739D07C0-EB1B-45F3-B479-57D0F6455E10}"),
                    new ProductInfoItem(3302, ObtatoGeneration.Obtato27, "Kyuyo30", "弥生給与 27", DesktopPayrollFaqVersionCode));

            Table.Add(new Guid("{3DC4496E-412B-4A1D-9208-4DE81395DA32}"),
                    new ProductInfoItem(3300, ObtatoGeneration.Obtato27, "Kyuyo30", "やよいの給与計算 27", DesktopKyuyoFaqVersionCode));

            Table.Add(new Guid("{5D7EEA69-26A2-40AE-9AA1-252C7773FFF0}"),
                    new ProductInfoItem(2305, ObtatoGeneration.Obtato27, "Hanbai30", "弥生販売 27", DesktopHanbaiFaqVersionCode));

            Table.Add(new Guid("{84D00D12-3A78-476B-96E7-AB2BE4F1BE31}"),
                    new ProductInfoItem(5270, ObtatoGeneration.Obtato27, "Seikyu27", "やよいの見積・納品・請求書 27", DesktopSeikyuFaqVersionCode));

            // This is the only row with ObtatoGeneration.None and category "Common". Its code 9009
            // follows none of the per-generation steps, and it carries no FAQ codes.
            Table.Add(new Guid("{99849D56-BAA5-4C00-ACD9-38E9D1FBE4B6}"), 
                new ProductInfoItem(9009, ObtatoGeneration.None, "Common", "一括バックアップツール", null));
        }
    }

    /// <summary>
    /// A data holder for one product. Every property has a public setter, so an item read from the
    /// shared table can be changed in place, and the change shows through GuidTable.Instance.
    /// </summary>
    internal class ProductInfoItem
    {
        /// <summary>
        /// additionalFaq defaults to null, so five-argument calls leave AdditionalFaqVersionCode
        /// null rather than empty. faqVersionCode is null for generation 14 and 15 items and the
        /// Common row. No argument is checked.
        /// </summary>
        public ProductInfoItem(int code, ObtatoGeneration generation, string category, string name, string faqVersionCode,string[] additionalFaq = null)
        {
            Code = code;
            Generation = generation;
            Category = category;
            Name = name;
            FaqVersionCode = faqVersionCode;
            // Stores the caller's array reference, not a copy, so later changes to that array also
            // show in this item.
            AdditionalFaqVersionCode = additionalFaq;
        }


        /// <summary>
        /// For generation 14 items this is moduleID divided by 1000000. For every other item it is
        /// the literal written in GuidTable.
        /// </summary>
        public int Code { get; set; }
        /// <summary>
        /// Obtato15 to Obtato27 for GuidTable rows, Obtato14 for converter items and None for the
        /// Common row.
        /// </summary>
        public ObtatoGeneration Generation { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Category suffixes follow each product line's own numbering, so Kaikei21, Kyuyo18 and
        /// Kokyaku9 all belong to generation 15.
        /// </summary>
        public string Category { get; set; }
        /// <summary>
        /// One of the class constants' values for rows from generation 16 on, and null elsewhere.
        /// </summary>
        public string FaqVersionCode { get; set; }
        /// <summary>
        /// Set only by the Kaikei rows of generations 16 to 27, always as the one-element
        /// {"12000"}.
        /// </summary>
        public string[] AdditionalFaqVersionCode { get; set; }

    }
}
