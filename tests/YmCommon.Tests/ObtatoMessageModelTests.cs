/*
 * Tests ObtatoMessageModel.Refresh, which fetches notices for the given product codes. The first
 * test checks three things: notices arrive sorted by id with their text and categories, a read
 * flag set on a message survives a refresh, and a fresh model also sees that flag. The second test
 * checks that a refused or failing refresh keeps the previous notices and records either the
 * status code or the exception.
 */
using System;
using System.Linq;
using Obtato.CommonApp.CCProxy.Communication.Communicate;
using Obtato.MessageCenter.Client.Model;
using Xunit;

namespace YmCommon.Tests
{
    public class ObtatoMessageModelTests
    {
        [Fact]
        public void RefreshFetchesSortedNoticesAndKeepsWhatWasRead()
        {
            var model = new ObtatoMessageModel();
            model.Refresh(new[] { 1336 });

            Assert.False(model.HasError);
            var messages = model.Messages.ToList();
            Assert.Equal(new int?[] { 101, 102 }, messages.Select(m => m.id));
            Assert.Equal("サーバーメンテナンスを実施します。" + Environment.NewLine + "作業中は一部機能が使えません。", messages[0].message_text);
            Assert.Equal(new[] { "重要", "メンテナンス" }, messages[0].delivery_message_category.Select(c => c.category_name));
            Assert.False(messages[1].IsAlreadyRead);

            messages[1].IsAlreadyRead = true;
            // The refresh builds new message objects but carries over the read flag set on the
            // previous ones.
            model.Refresh(new[] { 1336 });

            var again = model.Messages.ToList();
            Assert.NotSame(messages[1], again[1]);
            Assert.True(again.Single(m => m.id == 102).IsAlreadyRead);
            Assert.False(again.Single(m => m.id == 101).IsAlreadyRead);

            // The read receipt reached the server: a fresh model (a cleared cache) gets it read.
            var fresh = new ObtatoMessageModel();
            fresh.Refresh(new[] { 1336 });
            Assert.True(fresh.Messages.Single(m => m.id == 102).IsAlreadyRead);
            Assert.False(fresh.Messages.Single(m => m.id == 101).IsAlreadyRead);
        }

        [Fact]
        public void RefusedOrFailedRefreshKeepsTheNoticesAndReportsTheError()
        {
            var model = new ObtatoMessageModel();
            // For 3302 the notices are 101 and 103, and 103 is already read.
            model.Refresh(new[] { 3302 });
            Assert.Equal(new int?[] { 101, 103 }, model.Messages.Select(m => m.id));
            Assert.True(model.Messages.Last().IsAlreadyRead);

            // An empty code list is refused: HasError is set, the status is OtherError, and the
            // two earlier notices remain.
            model.Refresh(new int[0]);
            Assert.True(model.HasError);
            Assert.Equal(WAStatusCode.OtherError, model.LastStatusCode);
            Assert.Equal(2, model.Messages.Count());

            // A null list fails with an exception kept in LastException, and the notices still
            // remain.
            model.Refresh(null);
            Assert.NotNull(model.LastException);
            Assert.Equal(2, model.Messages.Count());
        }
    }
}
