// Stand-in for the host communication library's data definitions: tab kinds, the signed-in
// user record kept in shared memory, the installed-product list and the message DTOs.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Obtato.CommonApp.CCProxy.Communication.DataDef
{
    public enum TabTypeEnums
    {
        HomeTab,
        ProductListTab,
        DataOpenTab,
        SupportPuffTab,
        NewOnline,
        MinTab,
        LocalData,
    }

    /// <summary>Signed-in user as the host writes it into shared memory.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct UserIDInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        private string userId;

        public UserIDInfo(string userId) { this.userId = userId; }

        public string UserId { get { return userId; } }
    }

    public class InstalledProduct
    {
        public int ProductId { get; set; }
    }

    public class InstalledProducts : List<InstalledProduct>
    {
    }

    public class LoginInfo
    {
        public string UserId { get; set; }
        public UserInfo UserInfo { get; set; }
    }

    public class UserInfo
    {
        public List<UserBnsData> UserBnsDataList { get; set; }
    }

    public class UserBnsData
    {
        public List<Licence> LicenceList { get; set; }
    }

    public class Licence
    {
        public string LicenceCode { get; set; }
    }

    public class MessagesResponseDto
    {
        public string Code { get; set; }
        public string Message { get; set; }
        public string MessageDetail { get; set; }
        public DeliveryMessagesDto DeliveryMessages { get; set; }
    }

    public class DeliveryMessagesDto
    {
        public List<DeliveryMessageDto> delivery_message { get; set; }
        public List<PersonalMessageDto> personal_message { get; set; }
    }

    public class DeliveryMessageDto
    {
        public int? id { get; set; }
        public string heading { get; set; }
        public int? message_type { get; set; }
        public string url_link { get; set; }
        public string message_text { get; set; }
        public bool importance { get; set; }
        public int priority { get; set; }
        public string delivery_start_date { get; set; }
        public string delivery_end_date { get; set; }
        public int?[] product_id { get; set; }
        public int? read_flag { get; set; }
        public List<MessageProductDto> delivery_message_product { get; set; }
        public List<MessageCategoryDto> delivery_message_category { get; set; }
    }

    public class PersonalMessageDto
    {
        public string id { get; set; }
        public string heading { get; set; }
        public int? message_type { get; set; }
        public string url_link { get; set; }
        public string message_text { get; set; }
        public bool importance { get; set; }
        public int priority { get; set; }
        public string delivery_start_date { get; set; }
        public int? read_flag { get; set; }
        public List<MessageProductDto> delivery_message_product { get; set; }
        public List<MessageCategoryDto> delivery_message_category { get; set; }
    }

    public class MessageProductDto
    {
        public int? id { get; set; }
        public string product_name { get; set; }
        public int? display_sort { get; set; }
    }

    public class MessageCategoryDto
    {
        public int? id { get; set; }
        public string category_name { get; set; }
        public int? display_sort { get; set; }
    }
}
