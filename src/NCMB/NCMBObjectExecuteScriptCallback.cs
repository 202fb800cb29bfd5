namespace NCMB
{
    /// <summary>
    /// NCMBScript.ExecuteScriptAsyncの実行結果を受け取るコールバック。
    ///
    ///dataにResult値、errorにエラー内容
    /// </summary>
    public delegate void NCMBExecuteScriptCallback(byte[] data, NCMBException error);
}
