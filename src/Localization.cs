/*
 * Looks up translated strings from a CSV text asset held in Resources. Get loads the file on first
 * use, and LoadCSV turns the header row into the language list and each later row into a
 * dictionary from key to per-language values. Get then returns the column that matches the device
 * language. All state is static and shared by every caller, so the dictionary and the chosen
 * column index persist for the whole run.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public static class Localization
{
    /// <summary>
    /// ローカライズデータベースのファイルパス
    /// </summary>
    private const string LocalizeDataBase = "TextAsset/LocalizeDataBase";

    /// <summary>
    /// テキストアセット
    /// </summary>
    private static TextAsset m_TextAsset = null;
    private static TextAsset textAsset
    {
        get { return m_TextAsset; }
        set { m_TextAsset = value; }
    }

    /// <summary>
    /// 選んだ言語
    /// </summary>
    private static string m_Language;
    public static string language
    {
        get { return m_Language; }
        private set { m_Language = value; }
    }
    /// <summary>
    /// 言語の番号
    /// </summary>
    private static int languageIndex { get; set; }

    /// <summary>
    /// 言語
    /// </summary>
    private static string[] m_languages;
    /// <summary>
    /// 言語
    /// </summary>
    public static string[] languages
    {
        get { return m_languages; }
        private set { m_languages = value; }
    }

    /// <summary>
    /// ファイルを読み込んだかどうか
    /// </summary>
    private static bool m_HasBeenLocalizeDataLoad = false;
    private static bool hasBeenLoad
    {
        get { return m_HasBeenLocalizeDataLoad; }
        set { m_HasBeenLocalizeDataLoad = value; }
    }

    /// <summary>
    /// 辞書
    /// </summary>
    private static Dictionary<string, string[]> m_Dictionary = new Dictionary<string, string[]>();

    /// <summary>
    /// 辞書読み込み
    /// </summary>
    /// <param name="_language">LOAD用のパス</param>
    private static void LoadDictianary(string _language)
    {
        // Resources.Load runs only once; after that, LoadDictianary reuses the cached asset and
        // just rebuilds the dictionary.
        if (hasBeenLoad == false)
        {
            //CSVファイルの読み込み
            textAsset = Resources.Load<TextAsset>(LocalizeDataBase);

            hasBeenLoad = true;
        }
        LoadCSV(textAsset);
    }

    /// <summary>
    /// CSVファイルの読み込み
    /// </summary>
    private static bool LoadCSV(TextAsset _textAsset)
    {
        if (_textAsset == null)
        {
            return false;
        }

        var reader = new CSVReader(_textAsset);

        var texts = reader.Read();

        // At least two header cells are needed: the key column plus one language.
        if (texts.Count < 2)
        {
            //ヘッダ行がないとダメ
            return false;
        }

        //先頭はKey
        texts.RemoveAt(0);

        // While no language has been chosen yet, hasBeenLoad is reset so the language list below
        // gets built. When a load runs after a language is set, the existing list is kept.
        if (string.IsNullOrEmpty(language))
        {
            hasBeenLoad = false;
        }
        //まだ一回も読み込んでいない場合だけここで初期設定を読み込み
        if (!hasBeenLoad)
        {
            //言語名列格納
            languages = new string[texts.Count];

            hasBeenLoad = true;

            //言語列挙
            for (int i = 0; i < texts.Count; i++)
            {
                // A header Key,Japanese,English yields languages {Japanese, English}, and these
                // positions match the value columns stored below.
                languages[i] = texts[i];

                //端末言語と同じだったてらその言語でローカライズする
                if (languages[i] == language)
                {
                    languageIndex = i;
                }
            }
        }

        //クリア
        m_Dictionary.Clear();

        //内容をディクショナリで保持しておく
        var contents = reader.GetLines();

        for (int i = 0; i < contents.Count; ++i)
        {
            var content = contents[i];
            // Each line is split at every comma, with the first cell as the key and the rest as
            // the value array. For example, a row title,A,B stores title -> {A, B}, and a repeated
            // key keeps the last row's values.
            var splitText = new List<string>(content.Split(','));

            // 1列目 KEY
            var key = splitText[0];

            // Rows with an empty first cell, such as blank lines, are skipped.
            if (string.IsNullOrEmpty(key))
            {
                continue;
            }

            //Keyの削除
            splitText.RemoveAt(0);

            //値を辞書に登録
            m_Dictionary[key] = splitText.ToArray();
        }

        //読み込みが成功していたらtrue
        return true;
    }

    /// <summary>
    /// 辞書の中にその言語はあるか
    /// </summary>
    private static bool HasLanguage(string _languageName)
    {
        for (int i = 0; i < languages.Length; i++)
        {
            if (languages[i] == _languageName)
            {
                return true;
            }
        }
        //なかったので読み込めない
        return false;
    }

    /// <summary>
    /// 選択言語を設定する
    /// </summary>
    /// <param name="_lang"></param>
    private static void SetLanguageIndex(string _lang)
    {
        // Every column is checked and the last matching name wins. When nothing matches,
        // languageIndex and language keep their previous values.
        for (int i = 0; i < languages.Length; i++)
        {
            //言語と一緒だったら
            if (languages[i] == _lang)
            {
                languageIndex = i;
                language = languages[i];
            }
        }
    }

    /// <summary>
    /// 辞書から接続するキーを持っている物を拡張する
    /// </summary>
    /// <param name="key">接続するキーを持っている物</param>
    /// <param name="_value">接続するキー</param>
    private static bool GetValue(string key, out string[] _value)
    {
        //辞書から中身を取り出す
        return m_Dictionary.TryGetValue(key, out _value);
    }

    /// <summary>
    /// 辞書から値を取得する関数
    /// </summary>
    /// <param name="key">どの値か</param>
    /// <returns>値</returns>
    public static string Get(string key)
    {
        // A null or empty key returns null without touching the loaded data.
        if (string.IsNullOrEmpty(key))
        {
            return null;
        }

        // The first lookup triggers loading; while the asset stays loaded, later lookups go
        // straight to the dictionary.
        if (textAsset == null)
        {
            //読み込む
            LoadDictianary(language);
        }
        // The index follows the device language on every lookup; its name is a header column
        // (Japanese, English), and any other language keeps the previous index.
        var systemLanguage = Application.systemLanguage.ToString();

        //英語と日本語かチェック
        SetLanguageIndex(systemLanguage);

        string[] _value;

        if (!GetValue(key, out _value))
        {
            //見つからずnullを返した場合は何も掛からない
            return null;
        }
        // The value array is indexed by language column. With languages {Japanese, English} and an
        // English device, index 1 returns the second value cell.
        return _value[languageIndex];
    }
}
