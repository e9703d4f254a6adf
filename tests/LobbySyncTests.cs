/*
 * Checks the lobby agent's RPC plumbing by joining a server view and a client view through
 * TestPeer objects that hand each sent RPC straight to the other view's ReceiveRPC. A call such as
 * SendRPCReqTroopInfo on one agent therefore runs the matching handler on the other side before
 * the call returns. TestAgent records every handler call with its arguments so the tests can
 * compare them afterwards. xUnit builds a new class instance per test, so each test starts with
 * fresh agents and empty records. The error-message table filled by LoadErrorMessages, by
 * contrast, is static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;
using Zenlebex.Framework.SyncEntityFramework;
using Zenlebex.Sqs.Common;
using Zenlebex.Sqs.Common.Sync.LobbyView;

namespace Zenlebex.Sqs.Tests
{
    public class LobbySyncTests
    {
        // Carries each entity RPC to the view on the other side, as the game's connection would.
        private class TestPeer : ISyncPeer<TestPeer>
        {
            public TestView OtherView;
            public int SentCount;

            /// <summary>
            /// Counts the send, then delivers it synchronously, so a reply sent from inside the
            /// receiving handler lands before the original send returns. OtherView has to be set
            /// before the first send.
            /// </summary>
            public void SendEntityRPC(int entityID, int rpcID, object[] args)
            {
                SentCount++;
                OtherView.ReceiveRPC(entityID, rpcID, args);
            }
        }

        private class TestView : SyncViewBase<TestPeer>
        {
            public TestView(TestPeer peer) : base(peer)
            {
            }
        }

        // Records what its handlers receive; the server one answers a troop request.
        private class TestAgent : LobbyAgentBase<TestPeer, TestView>
        {
            public bool IsServer;
            public readonly List<KeyValuePair<string, object[]>> Received = new List<KeyValuePair<string, object[]>>();

            /// <summary>
            /// Hands the property map to the base constructor, which fills the agent's properties
            /// from it, as the property-map test shows.
            /// </summary>
            public TestAgent(int entityID, Dictionary<byte, object> serializedProps)
                : base(entityID, 1, serializedProps)
            {
            }

            /// <summary>
            /// An argument that is not an object array, such as a ulong array, becomes a single
            /// element of args, which is why tests read such an array from Value[0].
            /// </summary>
            private void Record(string name, params object[] args)
            {
                Received.Add(new KeyValuePair<string, object[]>(name, args));
            }

            /// <summary>
            /// The server agent answers inside its own handler with character IDs 101, 102 and 103.
            /// One client request therefore leaves a record on both agents in a single call.
            /// </summary>
            protected override void OnRPCReqTroopInfo(byte index)
            {
                Record("ReqTroopInfo", index);
                if (IsServer) {
                    SendRPCResTroopInfo(index, 101, 102, 103);
                }
            }

            protected override void OnRPCResTroopInfo(byte index, ulong char0, ulong char1, ulong char2)
            {
                Record("ResTroopInfo", index, char0, char1, char2);
            }

            protected override void OnRPCReqCharIDArray()
            {
                Record("ReqCharIDArray");
            }

            protected override void OnRPCResCharIDArray(ulong[] charIDArray)
            {
                Record("ResCharIDArray", charIDArray);
            }

            protected override void OnRPCResCharInfoArray(CharInfoData[] dataArray)
            {
                Record("ResCharInfoArray", dataArray);
            }

            protected override void OnRPCResEndLevel(bool ok, LootInfoData lootInfo, LootInfoData[] remainItems, TimeSpan gameTime)
            {
                Record("ResEndLevel", ok, lootInfo, remainItems, gameTime);
            }

            /// <summary>
            /// Args arrives as one array and is stored, nested rather than spread, as the third
            /// recorded value.
            /// </summary>
            protected override void OnRPCServerException(int exceptionCode, int systemErrorCode, params object[] args)
            {
                Record("ServerException", exceptionCode, systemErrorCode, args);
            }
        }

        private TestAgent server;
        private TestAgent client;
        private TestPeer serverPeer;

        // A server agent and a client agent with the same id, each in its own view, the two views
        // joined by the test's peers.
        public LobbySyncTests()
        {
            // Each peer points at the opposite side's view, so sends from the server peer reach
            // the client view and the reverse.
            serverPeer = new TestPeer();
            TestPeer clientPeer = new TestPeer();
            TestView serverView = new TestView(serverPeer);
            TestView clientView = new TestView(clientPeer);
            serverPeer.OtherView = clientView;
            clientPeer.OtherView = serverView;
            // Both agents share entity ID 5 because ReceiveRPC is given the entity ID and routes
            // the call to the agent with that ID.
            server = new TestAgent(5, new Dictionary<byte, object>()) { IsServer = true };
            client = new TestAgent(5, new Dictionary<byte, object>());
            serverView.AddEntity(server);
            clientView.AddEntity(client);
        }

        private static void LoadErrorMessages(string rows)
        {
            // Wraps the rows in a root element, as the game-data tests do, and loads them into the
            // static error-message table.
            SystemErrorMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes("<Root>" + rows + "</Root>")));
        }

        [Fact]
        public void ClientTroopRequestReachesServerAndItsAnswerComesBack()
        {
            // The test sends only the request; the client's record comes from the server handler's
            // reply.
            client.SendRPCReqTroopInfo(2);

            Assert.Single(server.Received);
            Assert.Equal("ReqTroopInfo", server.Received[0].Key);
            // The index passes through unchanged, so the recorded value is (byte)2, not an int.
            Assert.Equal(new object[] { (byte)2 }, server.Received[0].Value);
            Assert.Single(client.Received);
            Assert.Equal("ResTroopInfo", client.Received[0].Key);
            Assert.Equal(new object[] { (byte)2, 101UL, 102UL, 103UL }, client.Received[0].Value);
        }

        [Fact]
        public void AgentBuiltFromPropertyMapReadsItsValues()
        {
            DateTime recovery = new DateTime(2024, 5, 6, 7, 8, 9);
            // Keys are Prop values cast to byte. Each value is given in the type its property is
            // read back as (ulong, byte, uint, TimeSpan), and the assertions compare those values
            // unchanged.
            Dictionary<byte, object> props = new Dictionary<byte, object> {
                { (byte)LobbyAgentBase<TestPeer, TestView>.Prop.MemberID, 42UL },
                { (byte)LobbyAgentBase<TestPeer, TestView>.Prop.Nickname, "Ann" },
                { (byte)LobbyAgentBase<TestPeer, TestView>.Prop.EnergyRecoveryTime, recovery },
                { (byte)LobbyAgentBase<TestPeer, TestView>.Prop.CurrentTroopIndex, (byte)3 },
                { (byte)LobbyAgentBase<TestPeer, TestView>.Prop.VIPLv, 4 },
                { (byte)LobbyAgentBase<TestPeer, TestView>.Prop.PvPCDTime, TimeSpan.FromMinutes(9) },
                { (byte)LobbyAgentBase<TestPeer, TestView>.Prop.WBRemainCount, 6u },
                // Revival has an ID but no field: its entry is ignored.
                { (byte)LobbyAgentBase<TestPeer, TestView>.Prop.Revival, 1 },
            };

            TestAgent agent = new TestAgent(9, props);

            // The entity ID comes from the constructor argument, not from the map.
            Assert.Equal(9, agent.EntityID);
            Assert.Equal(42UL, agent.MemberID);
            Assert.Equal("Ann", agent.Nickname);
            Assert.Equal(recovery, agent.EnergyRecoveryTime);
            Assert.Equal((byte)3, agent.CurrentTroopIndex);
            Assert.Equal(4, agent.VIPLv);
            Assert.Equal(TimeSpan.FromMinutes(9), agent.PvPCDTime);
            Assert.Equal(6u, agent.WBRemainCount);
            // A property with no entry keeps its default.
            Assert.Equal(0UL, agent.GamePoint);
        }

        [Fact]
        public void RPCsCarryNoArgumentArraysAndMixedArguments()
        {
            // The request carries no arguments, so the server records an empty array.
            client.SendRPCReqCharIDArray();
            ulong[] charIDs = { 7, 8, 9 };
            server.SendRPCResCharIDArray(charIDs);
            CharInfoData[] chars = { new CharInfoData { CharID = 1, CharTypeID = 11 }, new CharInfoData { CharID = 2, EquipIDs = new ulong[] { 5 } } };
            server.SendRPCResCharInfoArray(chars);
            LootInfoData loot = new LootInfoData { UID = 77, Quantity = 3 };
            LootInfoData[] remain = { new LootInfoData { UID = 78 } };
            server.SendRPCResEndLevel(true, loot, remain, TimeSpan.FromSeconds(95));

            Assert.Equal("ReqCharIDArray", server.Received[0].Key);
            Assert.Empty(server.Received[0].Value);
            Assert.Equal(new[] { "ResCharIDArray", "ResCharInfoArray", "ResEndLevel" }, client.Received.ConvertAll(r => r.Key));
            Assert.Equal(charIDs, (ulong[])client.Received[0].Value[0]);
            Assert.Equal(chars, (CharInfoData[])client.Received[1].Value[0]);
            // The mixed call keeps the order and types of its arguments: a bool, a LootInfoData,
            // an array and a TimeSpan.
            Assert.Equal(new object[] { true, loot, remain, TimeSpan.FromSeconds(95) }, client.Received[2].Value);

            // A message whose handler the agent does not override reaches the empty base handler,
            // and an id with no handler at all is only logged.
            server.SendRPCSetCurrentTroop(1);
            client.View.ReceiveRPC(5, 99999, new object[0]);
            // Neither call adds a record, so the client still holds only the three results from
            // above.
            Assert.Equal(3, client.Received.Count);
        }

        [Fact]
        public void ServerExceptionIsSentOnlyWhenTheTableHasATemplate()
        {
            // ID 7 appears twice, and only its first message is kept. ID 8's template refers to
            // {2}, so it needs three arguments.
            LoadErrorMessages(
                "<Row><ID>7</ID><MESSAGE>Troop {0} of {1} is full</MESSAGE></Row>" +
                "<Row><ID>7</ID><MESSAGE>repeated id: the first row is kept</MESSAGE></Row>" +
                "<Row><ID>8</ID><MESSAGE>needs {2}</MESSAGE></Row>");
            int code = (int)LobbyAgentBase<TestPeer, TestView>.ExceptionCode.InvalidSetTroopInfo;

            // The template for 7 has {0} and {1}, which 3 and "Ann" fill, so the exception is
            // sent. The client receives the code, the error as int 7 and the arguments as one
            // array, not a formatted text.
            server.SendRPCServerException(code, (SystemError)7, 3, "Ann");

            Assert.Single(client.Received);
            Assert.Equal("ServerException", client.Received[0].Key);
            Assert.Equal(new object[] { code, 7, new object[] { 3, "Ann" } }, client.Received[0].Value);
            string template;
            Assert.True(SystemErrorMessage.TryGetServerErrorMsg((SystemError)7, out template));
            Assert.Equal("Troop {0} of {1} is full", template);

            // No template for the code: nothing is sent.
            server.SendRPCServerException(code, (SystemError)9, 3);
            Assert.False(SystemErrorMessage.TryGetServerErrorMsg((SystemError)9, out template));
            // A template that the args cannot fill: the format fails and nothing is sent.
            server.SendRPCServerException(code, (SystemError)8, 3);
            // The server peer's count stays at 1 from the first call, so neither later call
            // reached the peer.
            Assert.Equal(1, serverPeer.SentCount);
            Assert.Single(client.Received);
        }
    }
}
