/*
 * Checks that the battle server's models are built from the shipped tables, and that absent tables
 * or rows read as null.
 */
using DataProperty;
using Message.Server.Master.Db.Model;
using ServerBattle;
using Xunit;

public class DataTests
{
    [Fact]
    public void TheBattleServersModelsAreBuiltFromTheShippedTables()
    {
        Assert.NotNull(ServerEntry.inst);

        EquipRefineModel star = ServerDataManager.inst.EquipRaiseStars[1];
        Assert.Equal(800, star.Cost);
        Assert.Equal(new[] { 3001, 2 }, star.CostItems[0]);
    }

    [Fact]
    public void AMissingTableOrRowReadsAsNull()
    {
        // Neither lookup throws: an unknown table name and an unknown row id both give null.
        Assert.Null(DataListManager.inst.GetData("NoSuchTable", 1));
        Assert.Null(DataListManager.inst.GetData("PCProperty", 987654));
    }
}
