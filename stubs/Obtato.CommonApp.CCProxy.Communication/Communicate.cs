// Stand-in for the host communication library's calls: the sign-in state (nobody is signed in
// here), the message fetch and the read receipts. The message server behind them is stood in by
// MessageServer, which serves notices of its own.
using System.Collections.Generic;
using System.Linq;
using Obtato.CommonApp.CCProxy.Communication.DataDef;

namespace Obtato.CommonApp.CCProxy.Communication.Communicate
{
    public enum WAStatusCode
    {
        Success,
        OtherError,
    }

    public class AppModel
    {
        private static readonly AppModel singleton = new AppModel();

        public static AppModel Singleton { get { return singleton; } }

        /// <summary>Sign-in is the host's; without it nobody is signed in.</summary>
        public LoginInfo LoginInfo { get; private set; }

        public bool IsLoggedIn { get { return LoginInfo != null && LoginInfo.UserId != null; } }
    }

    public class GetMessagesResult
    {
        public WAStatusCode Status { get; set; }
        public MessagesResponseDto Dto { get; set; }
    }

    public class GetMessagesBiz
    {
        /// <summary>Fetches the notices for the installed products from the message server.</summary>
        public GetMessagesResult Execute(InstalledProducts products, string accessToken)
        {
            return new GetMessagesResult
            {
                Status = WAStatusCode.Success,
                Dto = MessageServer.GetMessages(products.Select(p => p.ProductId), accessToken),
            };
        }
    }

    public class MessageReadSender
    {
        private static readonly MessageReadSender singleton = new MessageReadSender();

        public static MessageReadSender Singleton { get { return singleton; } }

        /// <summary>Sends the read receipt of a delivered notice.</summary>
        public void Send(int id)
        {
            MessageServer.Receive("delivery:" + id);
        }

        /// <summary>Sends the read receipt of a personal notice.</summary>
        public void PersonalSend(string perid)
        {
            MessageServer.Receive("personal:" + perid);
        }
    }

    /// <summary>
    /// The message server: notices of its own, each delivered to the products it names (none
    /// named: to all), with personal notices for a signed-in user only. An empty product list is
    /// refused with code ERROR. A notice whose read receipt it has taken is served as read.
    /// </summary>
    internal static class MessageServer
    {
        private static readonly HashSet<string> receipts = new HashSet<string>();

        private static IEnumerable<DeliveryMessageDto> Delivery()
        {
            yield return new DeliveryMessageDto
            {
                id = 101, heading = "メンテナンスのお知らせ", message_type = 0, importance = true, priority = 1,
                message_text = "サーバーメンテナンスを実施します。\\n作業中は一部機能が使えません。",
                delivery_start_date = "2026-04-01", delivery_end_date = "2026-12-31", read_flag = 0,
                delivery_message_category = new List<MessageCategoryDto>
                {
                    new MessageCategoryDto { id = 2, category_name = "メンテナンス", display_sort = 2 },
                    new MessageCategoryDto { id = 1, category_name = "重要", display_sort = 1 },
                },
            };
            yield return new DeliveryMessageDto
            {
                id = 102, heading = "新しい年度版のご案内", message_type = 1, importance = false, priority = 2,
                url_link = "http://127.0.0.1/info/102", delivery_start_date = "2026-05-10", read_flag = 0,
                product_id = new int?[] { 1336, 1330 },
                delivery_message_product = new List<MessageProductDto>
                {
                    new MessageProductDto { id = 1330, product_name = "青色申告", display_sort = 2 },
                    new MessageProductDto { id = 1336, product_name = "会計", display_sort = 1 },
                },
            };
            yield return new DeliveryMessageDto
            {
                id = 103, heading = "給与の法改正対応", message_type = 0, importance = false, priority = 2,
                delivery_start_date = "2026-06-01", read_flag = 1, product_id = new int?[] { 3302 },
            };
        }

        public static MessagesResponseDto GetMessages(IEnumerable<int> productIds, string accessToken)
        {
            var ids = productIds.ToList();
            if (ids.Count == 0)
            {
                return new MessagesResponseDto { Code = "ERROR", Message = "製品が指定されていません。", MessageDetail = "product_id" };
            }

            var personal = string.IsNullOrEmpty(accessToken) ? null : new List<PersonalMessageDto>
            {
                new PersonalMessageDto { id = "P-0001", heading = "ご契約の更新時期です", message_type = 0, priority = 1, delivery_start_date = "2026-05-01", read_flag = 0 },
            };

            var delivery = Delivery()
                .Where(m => m.product_id == null || m.product_id.Any(p => p.HasValue && ids.Contains(p.Value)))
                .ToList();
            lock (receipts)
            {
                delivery.Where(m => receipts.Contains("delivery:" + m.id)).ToList().ForEach(m => m.read_flag = 1);
                personal?.Where(m => receipts.Contains("personal:" + m.id)).ToList().ForEach(m => m.read_flag = 1);
            }

            return new MessagesResponseDto
            {
                Code = "OK",
                DeliveryMessages = new DeliveryMessagesDto
                {
                    delivery_message = delivery,
                    personal_message = personal,
                },
            };
        }

        public static void Receive(string receipt)
        {
            lock (receipts)
            {
                receipts.Add(receipt);
            }
        }
    }
}
