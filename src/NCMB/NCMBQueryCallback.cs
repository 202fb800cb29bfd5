using System.Collections.Generic;


namespace NCMB
{
    /// <summary>
    /// NCMBQueryのコールバック。
    ///
    /// FindAsync()の呼出し時に指定し、検索要求完了後にクエリ条件にそった
    /// List型オブジェクトとエラーを通知する。
    /// エラーがある場合はListの値は不正であることが考えられるので、エラー時はエラー内容の確認が必須となる。
    /// </summary>
    /// <param name="objects">取得結果で保存されている配列</param>
    /// <param name="error">通信中発生したエラー内容。エラーがない場合はnullが代入されている。</param>
    /// <typeparam name="T">検索したクラスの型</typeparam>
    public delegate void NCMBQueryCallback<T>(List<T> objects, NCMBException error);


    /// <summary>
    /// 指定した条件に該当するオブジェクトの件数を取得するコールバック
    ///
    /// CountAsync()呼出し時に指定し、検索要求完了後に件数と、通信中発生したエラーを通知する。
    ///
    /// エラーがある場合は件数の値は不正であることが考えられるので、エラー時はエラー内容の確認が必須となる。
    /// </summary>
    /// <param name="count">検索要求完了後に返ってきた件数</param>
    /// <param name="error">通信中発生したエラー内容。エラーが無い場合はnullが代入されます</param>
    public delegate void NCMBCountCallback(int count, NCMBException error);
}
