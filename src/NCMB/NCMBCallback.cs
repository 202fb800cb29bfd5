namespace NCMB
{
    /// <summary>
    /// 処理完了後にエラーを通知するコールバック。
    /// </summary>
    /// <param name="error">エラー内容。エラーが無い場合はnullが代入されます</param>
    public delegate void NCMBCallback(NCMBException error);


    /// <summary>
    /// 取得したオブジェクトとエラーを通知するコールバック。
    /// </summary>
    /// <param name="obj">取得したオブジェクト</param>
    /// <param name="error">エラー内容。エラーが無い場合はnullが代入されます</param>
    /// <typeparam name="T">取得したオブジェクトの型</typeparam>
    public delegate void NCMBGetCallback<T>(T obj, NCMBException error);
}
