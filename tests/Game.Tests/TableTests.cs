using System.IO;
using UnityEngine;
using Xunit;

public class TableTests
{
	[Fact]
	public void TableDbLoadsTheRowsTheJobsUse()
	{
		Singleton<Table_Load>.Instance.Load_TableDB(string.Empty, File.ReadAllBytes(Application.dataPath + "/StreamingAssets/TableDB.bytes"));
		Assert.Equal(10, Table.Data_Quest_Tab.Count);
		Assert.True(Table.Data_Oasis_Tab.ContainsKey(100) && Table.Data_Oasis_Tab.ContainsKey(105));
		Assert.True(Table.Data_Explore.ContainsKey(300) && Table.Data_Explore.ContainsKey(303));
		Assert.True(Table.Data_Artifact.ContainsKey(400) && Table.Data_Artifact.ContainsKey(419));
		Assert.True(Table.Data_ShopGem.ContainsKey(600) && Table.Data_ShopGem.ContainsKey(610));
		Assert.True(Table.Data_Achieve.ContainsKey(700) && Table.Data_Achieve.ContainsKey(749));
		Assert.NotEmpty(EditText.Text(100));
	}
}
