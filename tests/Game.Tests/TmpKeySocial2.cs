public class TmpKeySocial2
{
	[Xunit.Fact]
	public void Key()
	{
		System.Collections.Hashtable jo = (System.Collections.Hashtable)DorroRix.MiniJSON.jsonDecode(System.IO.File.ReadAllText("/work/main/stubs/GameServer/www/get_datafile.php.json"));
		System.IO.File.WriteAllText("/tmp/social2.key", HashtableToHashString.genValidationKey(jo["level"]));
	}
}
