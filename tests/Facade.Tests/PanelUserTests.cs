/*
 * Checks the panel-user commands end to end: users are added, updated, read and deleted through
 * one connected client, and the expected callbacks arrive. The first argument of client.SendUser
 * chooses between add and update, matching the AddPanelUserCommand and UpdatePanelUserCommand
 * failures asserted below. Bad numbers surface as OperationFailed callbacks, and card credentials
 * must stay out of the facade log.
 */
using System.Linq;
using Facade.Structs;
using HostExample;
using Ixdalin.Security.Sdk.Enumerations;

namespace Facade.Tests
{
    public class PanelUserTests
    {
        [Fact]
        public void UsersAreReportedAddedUpdatedReadAndDeleted()
        {
            using var panel = new Panel();
            var client = panel.Connect();
            var id = client.SessionId;
            // At connect, sample users 0 and 1 arrive together in one PanelUsersAdded callback.
            Assert.Equal(new[] { 0, 1 }, Assert.Single(client.All<NativeClient.UsersAdded>("PanelUsersAdded")).UserNumbers);

            // Adds user 7 with area 1 at authority level 2 and area 2 at level 1, each pair given
            // as (area, level).
            client.SendUser(false, 7, "Bob", "1357", 2, (1, 2), (2, 1));
            var info = Assert.Single(client.All<NativeClient.UserInfo>("PanelUserInfo"));
            Assert.Equal((id, 7, "Bob", "1357", 2), (info.Info.SessionId, info.Info.UserNumber, info.Info.Name, info.Info.PinCode, info.Info.UserGroup));
            Assert.Equal(new[] { (1, 2), (2, 1) }, info.AreaAuthorityLevels.Select(l => (l.AreaNumber, l.AuthorityLevel)));
            var summary = Assert.Single(client.All<CppPanelUserSummaryUpdated>("PanelUserUpdated")).PanelUserSummary;
            Assert.Equal((7, "Bob"), (summary.UserNumber, summary.Name));
            // The add also raises a second PanelUsersAdded that lists only the new user.
            Assert.Equal(new[] { 7 }, client.All<NativeClient.UsersAdded>("PanelUsersAdded").Last().UserNumbers);

            client.SendUser(true, 7, "Robert", "2468", 3, (2, 2));
            client.Facade.SendGetPanelUserCommand(id, 7);
            var read = client.All<NativeClient.UserInfo>("PanelUserInfo").Last();
            Assert.Equal(("Robert", "2468", 3), (read.Info.Name, read.Info.PinCode, read.Info.UserGroup));
            // The update replaced the whole area list, so only (2, 2) remains when the user is
            // read back.
            Assert.Equal(new[] { (2, 2) }, read.AreaAuthorityLevels.Select(l => (l.AreaNumber, l.AuthorityLevel)));

            client.Facade.SendDeletePanelUserCommand(id, 7);
            Assert.Equal(7, Assert.Single(client.All<CppPanelUserDeleted>("PanelUserDeleted")).UserNumber);
            Assert.Empty(client.All<CppOperationFailed>("OperationFailed"));
        }

        [Fact]
        public void TheCardCredentialsOfAnAddedUserStayOutOfTheFacadeLog()
        {
            using var panel = new Panel();
            var client = panel.Connect();
            // Rfid, SiteCode and CardData are the card fields that the log must not reveal.
            var info = new CppPanelUserInfo { UserNumber = 6, Name = "Carol", PinCode = "4321", UserGroup = 1, Rfid = 7301955, SiteCode = 4187, CardData = 9046213 };

            var log = Panel.FacadeLog(() => client.SendUser(false, info));

            // CardData still reaches the user info callback unchanged; only the log omits it.
            Assert.Equal(9046213u, Assert.Single(client.All<NativeClient.UserInfo>("PanelUserInfo")).Info.CardData);
            Assert.Contains(log, e => e.RenderedMessage.Contains("SendAddPanelUserCommand() SessionId"));
            // No rendered log line may contain any of the three card values, even though the call
            // itself is logged.
            Assert.DoesNotContain(log, e => new[] { "7301955", "4187", "9046213" }.Any(e.RenderedMessage.Contains));
        }

        [Fact]
        public void AnExistingNumberCannotBeAddedNorAMissingOneChangedReadOrDeleted()
        {
            using var panel = new Panel();
            var client = panel.Connect();
            var id = client.SessionId;

            // User 1 already exists, so this add must fail with UserExists; user 8 does not exist,
            // so the update, read and delete must each fail with UnknownItem, in call order.
            client.SendUser(false, 1, "Mallory", "0000", 1);
            client.SendUser(true, 8, "Nobody", "0000", 1);
            client.Facade.SendGetPanelUserCommand(id, 8);
            client.Facade.SendDeletePanelUserCommand(id, 8);

            Assert.Equal(new[]
            {
                ("AddPanelUserCommand", (int)ActionResults.UserExists), ("UpdatePanelUserCommand", (int)ActionResults.UnknownItem),
                ("GetPanelUserCommand", (int)ActionResults.UnknownItem), ("DeletePanelUserCommand", (int)ActionResults.UnknownItem)
            }, client.All<CppOperationFailed>("OperationFailed").Select(f => (f.Operation, f.ActionResult)));
            Assert.Empty(client.All<NativeClient.UserInfo>("PanelUserInfo"));
            Assert.Empty(client.All<CppPanelUserDeleted>("PanelUserDeleted"));

            client.Facade.RefreshUserTextCommand(id);
            // The refused add left user 1's text unchanged, so it is still reported as Alice.
            Assert.Equal("Alice", client.All<CppEntityTextChanged>("EntityTextChanged").Last().EntityText);
        }
    }
}
