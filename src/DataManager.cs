/*
 * Loads the packed table database once and passes its bytes to Table_Load, then starts the next
 * startup stage with SuperManager.ins.CustomInit. It also sends a server request for argument data
 * and uses isArgument to mark when that request has finished.
 */
using UnityEngine;
using System.Collections;

public class DataManager : Updater
{
    /// <summary>
    /// LoadTableData sets this only after Load_TableDB returns and exits early while it is true, so
    /// the table bytes are parsed once.
    /// </summary>
    [HideInInspector] public bool isLoad;
    public bool isArgument;

    public override void CustomLoadTemplate(float delta)
    {
        base.CustomLoadTemplate(delta);
        // The coroutine runs across frames, so CustomLoadTemplate returns before the tables are in
        // place.
        StartCoroutine(LoadTableData());
    }

    public IEnumerator LoadTableData()
    {
        if (isLoad == true)
            yield break;

        string tableDBPath;
        // Android reads the file from inside the package through a jar:file URL, iOS reads from
        // the Raw folder, and every other platform reads from StreamingAssets.
        if (Application.platform == RuntimePlatform.Android)
            tableDBPath = "jar:file://" + Application.dataPath + "!/assets/TableDB.bytes";
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            tableDBPath = "file://" + Application.dataPath + "/Raw/TableDB.bytes";
        else
            tableDBPath = "file://" + Application.dataPath + "/StreamingAssets/TableDB.bytes";

        using (WWW www = new WWW(tableDBPath))
        {
            yield return www;
            byte[] bin = www.bytes;

            Singleton<Table_Load>.Instance.Load_TableDB(string.Empty, bin);
        }
        isLoad = true;

        // Runs only after the tables are parsed, so the next stage can read Table.
        SuperManager.ins.CustomInit(4f);
    }

    public void TestTableLoad()
    {
        string tableDBPath;
        // This path has no iOS branch, so any non-Android platform uses the StreamingAssets path.
        if (Application.platform == RuntimePlatform.Android)
            tableDBPath = "jar:file://" + Application.dataPath + "!/assets/TableDB.bytes";
        else
            tableDBPath = "file://" + Application.dataPath + "/StreamingAssets/TableDB.bytes";

        WWW www = new WWW(tableDBPath);

        // Spins on the calling thread until the request reports done. Unlike LoadTableData, it
        // never calls CustomInit.
        while (!www.isDone) { }

        byte[] bin = www.bytes;
        Singleton<Table_Load>.Instance.Load_TableDB(string.Empty, bin);
        isLoad = true;
    }


    public void Pubulic_Argument_Load()
    {
        // Reset here so a caller can poll until Response_Arguement sets it again.
        isArgument = false;

        string url = CWebManager.SERVER_URL;
        WWWForm wf = new WWWForm();
        wf.AddField("cmd", "public_argument_china");

        StartCoroutine(CWebManager.Instance.Send2(new System.Collections.Generic.List<string> { url }, wf.data, Response_Arguement, 90001, 3));
    }

    public void Response_Arguement(string res)
    {
        // Set before the empty check, so true means the request finished, not that data arrived.
        isArgument = true;
        if (string.IsNullOrEmpty(res))
        {
            return;
        }

        Public_Argument.GET.Response_Arguement(ref res);
    }
}
