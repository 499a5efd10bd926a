/*
 * Keeps a scene-persistent singleton that exchanges scores with an HTTP JSON service through WWW
 * coroutines. Awake fills five placeholder WebInfo slots and starts a download. The download
 * parses the response with LitJson, copies id, name and score from up to the first five entries
 * into those slots, sets HasData and asks my_rank to refresh. An upload sends a name and a score
 * as query parameters and does not read the reply.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using LitJson;

public class WebManager : MonoBehaviour
{
    /// <summary>
    /// The base URL comes from the SCORE_SERVER_URL environment variable when it is set; /insert
    /// and /select are appended to it.
    /// </summary>
    private static string serverPath = System.Environment.GetEnvironmentVariable("SCORE_SERVER_URL") ?? "http://scores.example/json";

    private static WebManager m_Instance = null;
    private const int MAX_SCORE_NUM = 5;
    private const int NAME_INDEX = 1;
    private const int SCORE_INDEX = 2;

    /// <summary>
    /// Must be assigned, because every finished download calls Update_Rank on it.
    /// </summary>
    public ToTop_Rank my_rank;

    private WebInfo[] m_WebInfos;
    private bool m_bHasData = false;
    /// <summary>
    /// Holds the number of entries received, clamped to 0 through 5.
    /// </summary>
    private int m_iMaxScoreNum = 0;

    public static WebManager GetInstance()
    {
        return m_Instance;
    }

    public bool HasData
    {
        get
        {
            return m_bHasData;
        }
    }

    public int MaxScoreNum
    {
        get
        {
            return m_iMaxScoreNum;
        }
    }

    void Awake()
    {
        // Each Awake overwrites the static reference, so GetInstance returns the most recently
        // woken instance, or null before any has woken.
        m_Instance = this;
        DontDestroyOnLoad(gameObject);

        m_WebInfos = new WebInfo[MAX_SCORE_NUM];
        for (int i = 0; i != m_WebInfos.Length; i++)
        {
            // Placeholders with id -1 and score 0; slots past the number of received entries keep
            // them.
            m_WebInfos[i] = new WebInfo(-1, "no name", 0);
        }

        DownloadScore();
    }

    public WebInfo[] WebScores
    {
        get
        {
            return m_WebInfos;
        }
    }

    public void UploadScore(string _name, int score)
    {
        StartCoroutine(UploadScore_Task(_name, score));
    }

    public void DownloadScore()
    {
        StartCoroutine(DownloadScore_Task());
    }

    IEnumerator UploadScore_Task(string name, int score)
    {
        // The name is escaped, and null is sent as empty. Example: name "A B" with score 120 gives
        // .../insert?name=A+B&score=120.
        string cmd = serverPath + "/insert" + "?" + "name=" + WWW.EscapeURL(name ?? "") + "&" + "score" + "="+ score;
        using (WWW webResult = new WWW(cmd))
        {
            // Yielding the WWW waits for the request to finish; the reply is then dropped.
            yield return webResult;
        }
    }

    IEnumerator DownloadScore_Task()
    {
        string cmd = serverPath + "/select";
        using (WWW webResult = new WWW(cmd))
        {
            yield return webResult;

            // Expects a JSON array of objects that each carry id, name and score fields.
            JsonData data = JsonMapper.ToObject(webResult.text);

            readData(data);
            // Set after readData even when it returned early on null data.
            m_bHasData = true;
            my_rank.Update_Rank();
        }
    }

    void readData(JsonData data)
    {
        if (data == null)
        {
            return;
        }

        int historyCount = data.Count;
        // The entry count is stored first and clamped on the next line.
        m_iMaxScoreNum = historyCount;

        m_iMaxScoreNum = Mathf.Clamp(m_iMaxScoreNum, 0, MAX_SCORE_NUM);

        // Each block runs only when enough entries arrived. Three entries fill slots 0 to 2, and
        // entries past the fifth are ignored.
        if (historyCount > 0)
        {
            // int.Parse reads the field's string form, so ids and scores must be whole numbers.
            m_WebInfos[0].ID = int.Parse(data[0]["id"].ToString());
            m_WebInfos[0].Name = data[0]["name"].ToString();
            m_WebInfos[0].Score = int.Parse(data[0]["score"].ToString());
        }

        if (historyCount > 1)
        {
            m_WebInfos[1].ID = int.Parse(data[1]["id"].ToString());
            m_WebInfos[1].Name = data[1]["name"].ToString();
            m_WebInfos[1].Score = int.Parse(data[1]["score"].ToString());
        }

        if (historyCount > 2)
        {
            m_WebInfos[2].ID = int.Parse(data[2]["id"].ToString());
            m_WebInfos[2].Name = data[2]["name"].ToString();
            m_WebInfos[2].Score = int.Parse(data[2]["score"].ToString());
        }

        if (historyCount > 3)
        {
            m_WebInfos[3].ID = int.Parse(data[3]["id"].ToString());
            m_WebInfos[3].Name = data[3]["name"].ToString();
            m_WebInfos[3].Score = int.Parse(data[3]["score"].ToString());
        }

        if (historyCount > 4)
        {
            m_WebInfos[4].ID = int.Parse(data[4]["id"].ToString());
            m_WebInfos[4].Name = data[4]["name"].ToString();
            m_WebInfos[4].Score = int.Parse(data[4]["score"].ToString());
        }
    }

    public static string utf8_gb2312(string text)
    {
        // Encodes the text to UTF-8, converts the bytes to GB2312 and decodes them as GB2312. The
        // text comes back with any character GB2312 cannot represent replaced.
        System.Text.Encoding utf8 = System.Text.Encoding.GetEncoding("utf-8");
        System.Text.Encoding gb2312 = System.Text.Encoding.GetEncoding("gb2312");
        byte[] temp = utf8.GetBytes(text);
        temp = System.Text.Encoding.Convert(utf8, gb2312, temp);
        return gb2312.GetString(temp);
    }

    public static string unicode_utf8(string text)
    {
        System.Text.Encoding utf8 = System.Text.Encoding.GetEncoding("utf-8");
        // Encodes with the platform's default encoding and decodes as UTF-8, so the text comes
        // back unchanged only where that default is UTF-8.
        byte[] temp = System.Text.Encoding.Default.GetBytes(text);
        return utf8.GetString(temp);
    }
}
