/*
 * Checks that DeserializeString.FromJson reads a message list and that ToJson writes it back. The
 * null operator field is left out, and rolloverCounter, seqNumber, nbFrames and lqi, which the
 * input lacks, come out as 0.
 */
using RenleTec;
using Xunit;

public class JsonTests
{
    [Fact]
    public void MessageListReadsAndWritesBackWithoutNulls()
    {
        var list = DeserializeString.FromJson(
            "{\"data\":[{\"device\":{\"id\":\"36E3A2\"},\"time\":1600000000999,\"data\":\"0a5a\",\"operator\":null}]," +
            "\"paging\":{\"next\":\"https://api.sigfox.com/v2/devices/36E3A2/messages?offset=1\"}}");

        Assert.Equal("36E3A2", list.Data[0].Device.Id);
        Assert.Equal(1600000000999, list.Data[0].Time);
        Assert.Equal("0a5a", list.Data[0].Data);
        Assert.Equal(
            "{\"data\":[{\"device\":{\"id\":\"36E3A2\"},\"time\":1600000000999,\"data\":\"0a5a\",\"rolloverCounter\":0," +
            "\"seqNumber\":0,\"nbFrames\":0,\"lqi\":0}]," +
            "\"paging\":{\"next\":\"https://api.sigfox.com/v2/devices/36E3A2/messages?offset=1\"}}",
            list.ToJson());
    }
}
