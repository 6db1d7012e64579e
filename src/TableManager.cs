/*
 * Scene-wide table component reached through the inherited lazy Instance accessor.
 */
using UnityEngine;
using System.Linq;

public class TableManager:SingletonMonoBehaviour<TableManager>
{
    // hoge.Data_PRをソート
	public void GetTableNum(string key)
	{
        var r = Table.Data_PR.OrderBy((p) => p.Value.Value);
    }
}
