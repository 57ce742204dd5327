using System;
using Daltetec.ElRecept.Signer.Initialization;
using Xunit;

namespace Security.Tests.Signer
{
    public class StartArgumentsTests
    {
        [Fact]
        public void Parse_ProtocolUrl_GivesPortGuidAndDefaultTimeouts()
        {
            var arguments = new ArgumentsParser("erpsign://port=8443?guid=6f1c2a").Parse();

            Assert.Equal(8443, arguments.ServerPort);
            Assert.Equal("6f1c2a", arguments.RequestGuid);
            Assert.Equal(20, arguments.ConnectionTimeout);
            Assert.Equal(120, arguments.SignatureTimeout);
            Assert.False(arguments.TestingMode);
        }

        [Fact]
        public void Parse_OptionalParameters_AreRead()
        {
            // Every parameter after port=, optional ones included, is separated by '?' rather than
            // '&'.
            var arguments = new ArgumentsParser("erpsign://port=8443?guid=6f1c2a?connectiontimeout=5?signaturetimeout=60?testingMode=true").Parse();

            Assert.Equal(5, arguments.ConnectionTimeout);
            Assert.Equal(60, arguments.SignatureTimeout);
            Assert.True(arguments.TestingMode);
        }

        [Theory]
        [InlineData("erpsign://guid=6f1c2a")]
        [InlineData("erpsign://port=0?guid=6f1c2a")]
        [InlineData("erpsign://port=8443")]
        [InlineData("erpsign://port=8443?guid=")]
        public void Parse_MissingPortOrGuid_Throws(string url)
        {
            Assert.Throws<ApplicationException>(() => new ArgumentsParser(url).Parse());
        }
    }
}
