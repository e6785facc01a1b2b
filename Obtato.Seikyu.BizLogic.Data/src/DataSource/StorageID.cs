/*
 * Fixed GUID keys that name rows in the common storage table, one for each stored setting or list:
 * general settings, recently created forms, favourites, salesperson and seal, abstract, the quote
 * fields and the courier form setting. The values are saved inside database files, so changing one
 * would cut the code off from data already stored under it.
 */
using System;

namespace Obtato.Seikyu.BizLogic.Data.DataSource
{
    /// <summary>
    /// ストレージ内で使用されるキーの定義
    /// </summary>
    internal static class StorageID
    {
        /// <summary>
        /// CanOpenDatabase selects this key to decide whether a file is a usable database.
        /// </summary>
        public static readonly Guid Setting = new Guid("{1B806D39-9C44-4F0F-BE7E-B2DC4789C173}");
        public static readonly Guid RecentlyCreatedForm = new Guid("{FB7CDAC7-5578-4FC2-A59A-CC0FE6730721}");
        public static readonly Guid Statics = new Guid("{16719ED0-B36F-4DC2-BBCC-0F0FEEE1AC5A}");
        public static readonly Guid Favorite = new Guid("{0A05CDBC-37B4-431B-A130-3D7C05C8D25A}");
        public static readonly Guid SalesPerson = new Guid("{C090A0D6-4D9A-4848-9474-BA81BFDD5FEA}");
        public static readonly Guid Abstract = new Guid("{6315E2F3-5749-4400-AAD8-C2E285508310}");
        public static readonly Guid QuoteSubject = new Guid("{5C422FB9-ABD1-4643-9952-1536F74B7784}");
        public static readonly Guid QuoteDeliveryDueDate = new Guid("{01E18BAC-3B7D-46E0-812C-F3E8B9785D72}");
        public static readonly Guid QuoteDealProcesse = new Guid("{3D53DC52-202F-4B68-B358-C07AE3538F85}");
        public static readonly Guid QuoteDeliveryPlace = new Guid("{8A4D9A82-D0C2-4FF1-8D06-27E11290CFE6}");
        public static readonly Guid QuoteExpirationDate = new Guid("{4733BE7F-286D-46C6-ADBD-5F477262E8F4}");
        public static readonly Guid SalesPersonSeal = new Guid("{8221C964-8C1E-4E63-8C4B-FB32A1B48A74}");
        public static readonly Guid CourierFormSetting = new Guid("{B936D35D-8969-4145-B158-518311F81C04}");
    }
}
