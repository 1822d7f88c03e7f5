/*
 * Game-wide static utilities: debug logging switches, random numbers and names, time scale and
 * frame rate, social sharing and link opening, Japanese character classification, numeric helpers,
 * a quote-aware CSV parser, and mouse and touch polling. The sharing methods build a URL or
 * message and pass it to openWebSite, which uses an Android intent on Android and Unity's OpenURL
 * elsewhere. ConvertCSV relies on CountString to tell when a quoted field continues onto the next
 * line. UpdateBattleTimeSpeed reads the saved speed setting and applies it through
 * timeScaleChange.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text.RegularExpressions;//正規表現

public class Library : MonoBehaviour
{
    //リリースバージョン
    public static bool DEBUG = false;
    public static bool DEBUG_LOG = false;
    public static bool DEBUG_LOG_Lv2 = false;
    /// <summary>
    /// LogNumber prints a message only while DEBUG is on and only when the message's number is at
    /// least this value.
    /// </summary>
    public static int	DEBUG_LOG_NUMBER	= 23;
	public const int pushTimer = 14400;
    public static bool	AD_Release	= false;

    public static string WEB_URL = "http://game.example/?p=77";

    //Androidのダウンロードダウンロード
    public static string ANDROID_URL = "https://play.google.com/store/apps/details?id=example.game";
    public static string IPHONE_URL = "https://goo.gl/wppnQp";
    
   	/// <summary>
   	/// Grows by one line for each message LogNumber prints, until DebugMsgClear empties it. Before
   	/// the first clear it is null, and concatenating onto null behaves like concatenating onto an
   	/// empty string.
   	/// </summary>
   	public static string DebugMsg
	{
		get;
		private set;
	}
    
    public static int getRandomInt(int min, int max)
    {
        // Unity's integer Range excludes max, so (0, 3) yields 0, 1 or 2; the float overload below
        // includes max.
        return UnityEngine.Random.Range(min, max);
    }

    public static float getRandomFloat(float min, float max)
    {
     
        return UnityEngine.Random.Range(min, max);
    }

    public static int getMathPow(int num)
    {
        // Computes 2 to the power num through double. num 3 gives 8, a negative num truncates to
        // 0, and only num 0 to 30 give results within int range.
        int pow = (int)Math.Pow(2, num);
        return pow;
    }

    public static void LogError(string text)
    {
        if (DEBUG_LOG)
            Debug.LogError(text);
    }

    public static void LogNumber(string text,int number)
    {
        if (!DEBUG) return;

        if ( DEBUG_LOG_NUMBER <= number)
        {
		    DebugMsg = DebugMsg + "\n" + text;
		    String msg = "====="+text;
            UnityEngine.Debug.Log(msg);
        }
    }

    public static void DebugMsgClear() {
		DebugMsg = string.Empty;
	}

    public static void timeScaleChange(float timeScale)
    {
        if(Time.timeScale != timeScale)
        {
            Time.timeScale = timeScale;
        }
    }

    static public void settargetFrameRate()
    {
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Two names appear twice in this list, so getRandomName returns each of them twice as often as
    /// the others.
    /// </summary>
    public static string[] RandamName = {
        "ゆうしゃ","オルテガ","ダイ","ボッツ","せんし","ゴリアテ","ドラクエ大好き","まほうつかい","ひめ","さむらい","ぶどうか","ぴーちゃん","ほしまる","マッシュ","ガイア","さいきょう","ファイナル","ファンタジー","あらくれ","あそびにん","けんじゃ","メテオ","アルテマ","フレア","バハムート","ケアルガ","ベホイミ","ベホマ","ホイミ","ファイガ","メルトン","メラゾーマ","ザオリク","ベホマラー","ギガデイン","天下無双","ザラキーマ","ガストラゲタ","セリス","ガウ","ミスリル","ゴールド","シルバー","オリハルコン","アイアン","ブロンズ","ドランゴ","スラリン","ホイミン","エミリー","スミス","アムール","アンクル","イエッタ","オークス","ジュエル","ギーガ","メッキー","ロビン","キングス","クックル","シーザー","ゴレムス","リンガー","ピエール","ベホズン","ブルート","ダニー","ドラきち","コドラン","さいたま","ちゃんばら","のぶとら","ガリエタン","ドラモス","ドラゴン","スライムキング","ギガントアーム","ホエルンガ","阿修羅骸","マッド","ネレウス","ロッキー","ニトロ","はぐりん","パペック","カンドフ","賢王","嫌王","ガストール","ブラウン","ベホマン","バトラー","ブリード","マーリン","ミニモン","メガーザ","サーラ","ライオウ","ボロンゴ","バトラー","ブリード"
        };

    public static string getRandomName(){
        // Because the upper bound is exclusive, the index always stays inside the array.
        return RandamName[UnityEngine.Random.Range(0, RandamName.Length)];
    }

    static public void FacebockForWebPlayer()
    {
        String url = String.Empty;
        url = ANDROID_URL;
        // The store address is escaped before it is appended as a query value, so its own ? and =
        // characters do not split the share link's query.
        url = WWW.EscapeURL(url);
        openWebSite("http://www.facebook.com/sharer/sharer.php?u=" + url);
    }

    static public void OpenTwitter(int rank, SkillStatusFixingManager.CHARA_KIND job)
    {
        String comment = defComment(rank, job);
        openWebSite("https://twitter.com/intent/tweet?text=" + WWW.EscapeURL(comment));
    }

    public static void openReview()
    {
        string url = string.Empty;
        url = ANDROID_URL;
        openWebSite(url);
    }

    static private string defComment(int rank,SkillStatusFixingManager.CHARA_KIND job,bool tw = true)
    {
        // Needs the SkillStatusFixingManager instance to supply the job's display name. With tw
        // true, which is the default, a hashtag is appended at the end.
        SkillFixingBase skillFix = SkillStatusFixingManager.getInstance().getSkillData(job);

        string str = "无双RPG勇者VS恶龙！"
            + "勇者排行榜" + rank + "名　"
            + "现在使用的职业是" + skillFix.player_name;
        // The store address follows the job name directly, with no separator between them.
        str += ANDROID_URL;
        if (tw)
        {
            str += " #勇者恶龙 ";
        }

        return str;
    }

    public static void openWebSite(string url)
    {
        // On Android the link is opened with a VIEW intent through JNI, and each Java proxy is
        // disposed afterwards; other platforms use Application.OpenURL.
        if (SystemInfo.operatingSystem.Contains("Android"))
        {
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>(
                "parse",
                url);
            AndroidJavaObject intentObject = new AndroidJavaObject(
                "android.content.Intent",
                "android.intent.action.VIEW",
                uriObject);
            currentActivity.Call("startActivity", intentObject);

            intentObject.Dispose();
            uriObject.Dispose();
            uriClass.Dispose();
            currentActivity.Dispose();
            up.Dispose();

        }
        else
        {
            Application.OpenURL(url);
        }
    }

    #region 文字判定
    /// <summary>
    /// 漢字かどうか
    /// </summary>
    /// <param name="s"></param>
    /// <param name="index"></param>
    /// <returns>0x20000-0x2A6DF(サロゲートペア) 0x3400-0x4DBF 0x4E00-0x9FCF 0xF900-0xFAFF</returns>
    public static bool IsKanji(string s, int index)
    {
        // index must lie within s, and a high surrogate needs a low surrogate after it. D840 to
        // D868 with any low half covers U+20000 to U+2A3FF, and D869 with DC00 to DEDF covers
        // U+2A400 to U+2A6DF. A high surrogate in the last position returns false.
        var c = s[index];
        if (char.IsHighSurrogate(c))
        {
            if (s.Length - 1 <= index) return false;
            var lowSurrogate = s[index + 1];
            return (0xD840 <= c && c < 0xD869 && char.IsLowSurrogate(lowSurrogate))
                || (c == 0xD869 && (0xDC00 <= lowSurrogate && lowSurrogate <= 0xDEDF));
        }

        return (0x3400 <= c && c <= 0x4DBF)
            || (0x4E00 <= c && c <= 0x9FCF)
            || (0xF900 <= c && c <= 0xFAFF);
    }

    /// <summary>
    /// ひらがなかどうか
    /// </summary>
    /// <param name="c"></param>
    /// <returns>0x3041-0x309F 0x30A0 0x30FC</returns>
    public static bool IsHiragana(char c)
    {
        // U+3099 to U+309C, U+30A0 and U+30FC fall inside both this test and IsKatakana, so those
        // characters pass both.
        return((0x3041 <= c && c <= 0x309f) || (c == 0x30fc || c == 0x30a0));
    }

    /// <summary>
    /// カタカナかどうか
    /// </summary>
    /// <param name="c"></param>
    /// <returns>0x30A0-0x30FF 0x31F0-0x31FF 0x3099-0x309C 0xFF65-0xFF9F</returns>
    public static bool IsKatakana(char c)
    {
        return
             (0x30a0 <= c && c <= 0x30ff) ||
             (0x31f0 <= c && c <= 0x31ff) ||
             (0x3099 <= c && c <= 0x309c) ||
             (0xFF65 <= c && c <= 0xFF9F)
             ;
    }

    /// <summary>
    /// 数字かどうか
    /// </summary>
    /// <param name="c"></param>
    /// <returns>半角数字 0x30-0x39</returns>
    public static bool IsAsciiDigit(char c)
    {
        return ('0' <= c && c <= '9');
    }

    /// <summary>
    /// 全角数字かどうか
    /// </summary>
    /// <param name="c"></param>
    /// <returns>0xFF10-0xFF19</returns>
    public static bool IsFullwidthDigit(char c)
    {
        return (0xFF10 <= c && c <= 0xFF19);
    }

    /// <summary>
    /// アルファベットかどうか
    /// </summary>
    /// <param name="c"></param>
    /// <returns>0x41-0x5A(大文字) 0x61-0x7A(小文字) 0xFF21-0xFF3A(全角大文字) 0xFF41-0xFF5A(全角小文字)</returns>
    public static bool IsAlphabet(char c)
    {
        // Accepts ASCII and full-width Latin letters, in both upper and lower case.
        return((('A' <= c && c <= 'Z') || (0xFF21 <= c && c <= 0xFF3A) || ('a' <= c && c <= 'z') || (0xFF41 <= c && c <= 0xFF5A)));
    }
    #endregion

    public static double ToRoundDown(double dValue, int iDigits)
    {
        // Truncates toward zero at iDigits decimals. 1.239 with 2 gives 1.23, and -1.239 gives
        // -1.23 through Ceiling; a negative iDigits truncates to tens, so 1234 with -1 gives 1230.
        double dCoef = System.Math.Pow(10, iDigits);

        return dValue > 0 ? System.Math.Floor(dValue * dCoef) / dCoef :
                            System.Math.Ceiling(dValue * dCoef) / dCoef;

    }

    public static bool isAnd(int bitA, int bitB)
    {
        // True when the masks share any bit, as 6 and 3 share 2. If the shared bits include the
        // sign bit, the result is negative and the method returns false.
        if ((bitA & bitB) >= 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// コメントの中の , に対応ができている
    /// </summary>
    public static ArrayList ConvertCSV(string csvText)
    {
        // Only leading and trailing CR and LF characters are trimmed, so a trailing newline does
        // not create an empty final row.
        ArrayList records = new ArrayList();

        //改行記号(\r\n, \r, \n)は終了文字とみなす
        csvText = csvText.Trim(new char[] { '\r', '\n' });
        //１行ごとに分割するための正規表現
        Regex reLines = new Regex(@"^.*(?:\n|$)",
            RegexOptions.Multiline);
        //コンマ又は改行で囲まれた文字列を取得する正規表現
        Regex reCsv = new Regex("\\s*(\"(?:[^\"]|\"\")*\"|[^,]*)\\s*,",
            RegexOptions.None);

        //正規表現により１行を取得
        for (Match mLine = reLines.Match(csvText); mLine.Success; mLine = mLine.NextMatch())
        {
            string line = mLine.Value;	//１行

            //偶数個の「"」を含んでいない場合は行の終端とする
            //エスケープ用の「"」は他の文字列と「""」により区別される
            while (CountString(line, "\"") % 2 == 1)
            {
                //Group#0には行区切り文字が含まれているので、その直後から次の行区切り文字を検索する。
                mLine = mLine.NextMatch();
                // An odd quote count means a quoted field runs across a line break, so the next
                // physical line is appended. Running out of lines while a quote is still open
                // throws.
                if (!mLine.Success)
                {
                    throw new ApplicationException("不正なCSV");
                }
                line += mLine.Value;	//次の行区切り文字までを1行とする
            }

            //行終端にある改行記号を削除
            line = line.TrimEnd(new char[] { '\r', '\n' });

            // reCsv matches a field only when a comma follows it, so this added comma lets the
            // last field match. Each physical line kept its newline, and any CR before the LF,
            // until the trim above.
            line += ",";	//行終端にコンマを追加

            ArrayList record = new ArrayList();

            //正規表現により列文字を取得
            for (Match m = reCsv.Match(line); m.Success; m = m.NextMatch())
            {
                // Group 1 is the field itself, either a quoted run that may contain commas and
                // doubled quotes, or an unquoted run up to the next comma.
                string val = m.Groups[1].Value;		//列文字

                //[""]いずれかで囲まれている場合は[""]間のみを切り出す
                val = val.Trim();
                // Fully quoted fields are unwrapped and doubled quotes collapsed, so "a""b"
                // becomes a"b; unquoted fields are only trimmed.
                if (val.StartsWith("\"") && val.EndsWith("\""))
                {
                    val = val.Substring(1, val.Length - 2);		//""を除去
                    val = val.Replace("\"\"", "\"");			//""を"に
                }

                record.Add(val);
            }

            //行を追加
            record.TrimToSize();
            records.Add(record);
        }
        // The first row is treated as a header and dropped, so input with only a header returns an
        // empty list.
        records.RemoveAt(0);	//1行目には列タイトルが記載されているので除去
        records.TrimToSize();
        return records;
    }

    public static int CountString(
    string strInput, //文字数を調べる元になる文字列
    string strFind)  //検索文字
    {
        int intCount = 0;
        string str = strInput;
        int intIndex = str.IndexOf(strFind);
        while (intIndex > -1)
        {
            intCount += 1;
            // The search restarts one character past each hit, so overlapping matches are counted:
            // "aaa" searched for "aa" gives 2.
            intIndex = str.IndexOf(strFind, intIndex + 1);
        }
        return intCount;
    }

    public static void UpdateBattleTimeSpeed()
    {
        /*タイムスケールを変える*/
        int gameSpeed = SaveLoad.MySystemData.GetGameSpeed();
        // Setting 1 runs at 1.5x speed; any other value restores normal speed.
        if( gameSpeed == 1)
        {
            Library.timeScaleChange(1.5f);
        }else{
            Library.timeScaleChange(1f);
        }
    }

    public static bool IsTouch(){

        // True while any of the three mouse buttons is held or at least one touch is present.
        if(Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2) || Input.touchCount >= 1)
        {
            return true;
        }

        return false;
    }

    public static bool IsTouchDown(){

        // Only mouse presses that began this frame count here; touches are not checked.
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2) )
        {
            return true;
        }
        return false;
    }

    public static Vector3 GetTouchPoint(){

        Vector3 pos = Vector3.zero;

        // A held mouse button takes priority; otherwise the first touch that began this frame is
        // used. Touches that are held or moving fall through to Vector3.zero, the same value
        // returned when there is no input.
        if (Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2) )
        {
            return Input.mousePosition;
        }
        
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.GetTouch(i);

            if(t.phase != TouchPhase.Began){
                continue;
            }
            return pos = Input.GetTouch(i).position;
        }
        
        return Vector3.zero;
    }

}
