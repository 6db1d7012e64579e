/*
 * SetTextComp and CheckSearch return immediately; GetFilePath drops the last segment of
 * Application.dataPath, so "/a/b/Assets" and "x" give "/a/b/x.txt".
 */
using System;
using UnityEngine;

public class TempSearch
{
	public TempSearch( )
	{
	}

	public void SetTextComp(UnityEngine.UI.Text obj, int number)
	{
		return;
	}

	public void CheckSearch()
	{
		return;
	}

	private string GetFilePath(string filename)
	{
		string extFileName = filename + ".txt";
		string strPath = string.Empty;
		string[] partsPath = Application.dataPath.Split('/');
		for (int index = 0; index < partsPath.Length - 1; index++)
			strPath += partsPath[index] + '/';
		strPath = strPath.Remove(strPath.Length - 1, 1) + "/" + extFileName;

		return strPath;
	}
}
