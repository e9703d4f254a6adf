/*
 * Checks that protocol contracts keep their values only in a byte-keyed Parameters dictionary, so
 * a receiver given just the Code and that dictionary reads back what the sender set. It also
 * checks that ParameterInfos pairs each key with a type and a flag. Reads of a missing key or of a
 * value of the wrong boxed type throw. Config contracts fill the same dictionary from the child
 * elements of an XML node, so the server-side fill and the client-side read meet in Parameters.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Xunit;
using Zenlebex.Sqs.Common;
using Zenlebex.Sqs.Protocol;

namespace Zenlebex.Sqs.Tests
{
    public class ProtocolContractTests
    {
        [Fact]
        public void LoginRequestIsReadBackFromTheReceivedParameters()
        {
            // The code-taking constructor is the one that gives the contract a dictionary for the
            // property setters to write into.
            var sent = new LoginRequestContract((byte)OpCode.Login)
            {
                Account = "alice",
                Password = "secret",
                NickName = "Ali",
                AccountType = (short)AccountType.Guest
            };

            // Copying the entries into a fresh dictionary shows that the getters depend on nothing
            // but Code and Parameters, not on state held by the sending object.
            var received = new LoginRequestContract { Code = sent.Code, Parameters = new Dictionary<byte, object>(sent.Parameters) };

            Assert.Equal((byte)OpCode.Login, received.Code);
            Assert.Equal("alice", received.Account);
            Assert.Equal("secret", received.Password);
            Assert.Equal("Ali", received.NickName);
            Assert.Equal((short)AccountType.Guest, received.AccountType);
            // The Key of a ParameterInfos entry is the CLR type the parameter is stored as, here
            // short rather than the enum.
            Assert.Equal(typeof(short), LoginRequestContract.ParameterInfos[(byte)LoginRequestContract.Param.AccountType].Key);
        }

        [Fact]
        public void ResponsesAndSessionsCarryTheirTypedParameters()
        {
            Guid session = Guid.NewGuid();
            // A fixed DateTime is used so that equality after the round trip does not depend on
            // the clock.
            DateTime expire = new DateTime(2030, 1, 2, 3, 4, 5);
            var login = new LoginResponseContract((byte)LoginResponseContract.ResponseCode.Ok)
            {
                SessionID = session,
                ExpireTime = expire,
                ApplicationName = "Lobby",
                GameServerAddress = "game.local:5055"
            };
            var auth = new AuthSessionRequestContract((byte)OpCode.AuthSession) { Account = "alice", Session = session, IMEI = "imei", DeviceID = "device" };
            // A response built from a code alone carries no parameters; the result travels only in
            // Code, as the asserts below show.
            var authReply = new AuthSessionResponseContract((byte)AuthSessionResponseContract.ResponseCode.Shutdown);
            var configRequest = new ReqClientConfigContract((byte)OpCode.ReqClientConfig) { PlatformType = 1, PluginConfigType = (byte)PluginConfigType.Twitter };

            // The same dictionary instance is handed over, which is all the receiving constructor
            // needs.
            var loginBack = new LoginResponseContract { Parameters = login.Parameters };
            var authBack = new AuthSessionRequestContract { Parameters = auth.Parameters };
            Assert.Equal(session, loginBack.SessionID);
            Assert.Equal(expire, loginBack.ExpireTime);
            Assert.Equal("game.local:5055", loginBack.GameServerAddress);
            Assert.Equal(session, authBack.Session);
            Assert.Equal("device", authBack.DeviceID);
            Assert.Empty(authReply.Parameters);
            Assert.Equal((byte)AuthSessionResponseContract.ResponseCode.Shutdown, authReply.Code);
            Assert.Equal((byte)PluginConfigType.Twitter, new ReqClientConfigContract { Parameters = configRequest.Parameters }.PluginConfigType);

            // The response registers each key with the extra flag, the request without it.
            Assert.True(LoginResponseContract.ParameterInfos[(byte)LoginResponseContract.Param.SessionID].Value);
            // The Session parameter is registered as Guid, and its request-side flag is false.
            Assert.Equal(typeof(Guid), AuthSessionRequestContract.ParameterInfos[(byte)AuthSessionRequestContract.Param.Session].Key);
            Assert.False(AuthSessionRequestContract.ParameterInfos[(byte)AuthSessionRequestContract.Param.Session].Value);
        }

        [Fact]
        public void ParametersThatAreMissingOrOfAnotherTypeThrow()
        {
            var request = new LoginRequestContract((byte)OpCode.Login) { Account = "alice" };
            // Password was never set, so the getter's dictionary lookup throws instead of
            // returning null.
            Assert.Throws<KeyNotFoundException>(() => request.Password);

            // AccountType is registered as short; a boxed int fails the getter's cast.
            request.Parameters[(byte)LoginRequestContract.Param.AccountType] = 1;
            Assert.Throws<InvalidCastException>(() => request.AccountType);

            // The parameterless constructor leaves Parameters for the receiver to set.
            Assert.Throws<NullReferenceException>(() => new LoginRequestContract().Account = "bob");
        }

        /// <summary>
        /// Parses the XML text and returns its root element, which is the node shape SetConfigData
        /// expects.
        /// </summary>
        private static XmlNode Node(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc.DocumentElement;
        }

        [Fact]
        public void ConfigContractsAreFilledFromTheirXmlNodes()
        {
            // Each contract is held through IConfigContractBase, so SetConfigData below is called
            // only through the interface.
            var contracts = new IConfigContractBase[]
            {
                new DefaultConfigContract((byte)OpCode.DefaultConfig),
                new ReviewServerConfigContract((byte)OpCode.ReviewServerConfig),
                new TwitterConfigContract((byte)OpCode.TwitterConfig),
                new PartytrackConfigContract((byte)OpCode.PartytrackConfig),
                new FlurryConfigContract((byte)OpCode.FlurryConfig)
            };
            // Child element names match the property names they fill.
            contracts[0].SetConfigData(Node("<Default><BundleVersion>1.2.0</BundleVersion><ShortVersionCode>120</ShortVersionCode><UpdateVersionURL>https://update.local/</UpdateVersionURL></Default>"));
            contracts[1].SetConfigData(Node("<ReviewServer><ServerIP>review.local</ServerIP><WebServerIP>web.local</WebServerIP><AssetRemotePath>assets/</AssetRemotePath></ReviewServer>"));
            contracts[2].SetConfigData(Node("<Twitter><Key>k</Key><Secret>s</Secret><CallbackUrlScheme>game://</CallbackUrlScheme></Twitter>"));
            contracts[3].SetConfigData(Node("<Partytrack><ID>42</ID><Key>pk</Key></Partytrack>"));
            contracts[4].SetConfigData(Node("<Flurry><APIKey>fk</APIKey></Flurry>"));

            var defaults = (DefaultConfigContract)contracts[0];
            Assert.Equal("1.2.0", defaults.BundleVersion);
            // Numeric-looking text such as 120 stays a string.
            Assert.Equal("120", defaults.ShortVersionCode);
            Assert.Equal("https://update.local/", defaults.UpdateVersionURL);
            var review = (ReviewServerConfigContract)contracts[1];
            Assert.Equal("review.local", review.ServerIP);
            Assert.Equal("web.local", review.WebServerIP);
            Assert.Equal("assets/", review.AssetRemotePath);
            var twitter = (TwitterConfigContract)contracts[2];
            Assert.Equal(new[] { "k", "s", "game://" }, new[] { twitter.Key, twitter.Secret, twitter.CallbackUrlScheme });
            var partytrack = (PartytrackConfigContract)contracts[3];
            // The ID of 42 is kept as the string "42".
            Assert.Equal(new[] { "42", "pk" }, new[] { partytrack.ID, partytrack.Key });
            Assert.Equal("fk", ((FlurryConfigContract)contracts[4]).APIKey);

            // What the server fills is what the client reads from the received parameters.
            Assert.Equal("web.local", new ReviewServerConfigContract { Parameters = review.Parameters }.WebServerIP);
        }

        [Fact]
        public void ConfigXmlWithUnknownRepeatedOrMissingElements()
        {
            // Each of these elements exercises a separate rule. The lower-case bundleversion is
            // not matched and Unknown is ignored. The second BundleVersion overwrites the first,
            // so exactly one parameter is stored, with the value "2".
            var config = new DefaultConfigContract((byte)OpCode.DefaultConfig);
            config.SetConfigData(Node("<Default><bundleversion>x</bundleversion><Unknown>y</Unknown><BundleVersion>1</BundleVersion><BundleVersion>2</BundleVersion></Default>"));

            Assert.Equal("2", config.BundleVersion);
            Assert.Single(config.Parameters);
            // ShortVersionCode had no element, so its key is absent and reading it throws.
            Assert.Throws<KeyNotFoundException>(() => config.ShortVersionCode);
        }
    }
}
