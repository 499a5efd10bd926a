/*
 * Scrolls the near background layers of the current theme, forest or snow, leftward at the
 * player's speed scaled by each layer's depth. Layers that pass the left edge wrap back to the
 * right. Init builds the per-theme ViewStruct array once, shows that theme's transforms while
 * hiding the other set, and swaps the background texture. Update checks keys H and N to switch
 * themes before moving the layers. GetInstance returns the last ViewManager whose Awake ran.
 */
using UnityEngine;

public class ViewManager : MonoBehaviour
{

    public float f_FarestDist;
    public float f_LeftEdgeX;
    public float f_RightEdgeX;

    public Transform[] arrTransForest;
    public Transform[] arrTransSnow;
    public Material mtrl_Background;
    public Texture2D tex_BGForest;
    public Texture2D tex_BGSnow;

    public float f_BGMoveSpeed;

    public ECloseViewType type;

    private float m_fSpeedRadio;
    private float m_fOneBySpeedRadio;

    

    private ViewStruct[] m_arrForest;
    private ViewStruct[] m_arrSnow;

    private static ViewManager m_Instance = null;
    public static ViewManager GetInstance()
    {
        return m_Instance;
    }

    public ECloseViewType NextView
    {
        get
        {
            // Steps the integer value modulo 2, so value 0 gives 1 and 1 gives 0.
            return (ECloseViewType)(((int)type + 1) % 2);
        }
    }

    public void ChangeType(ECloseViewType _type)
    {
        // Values other than Forest and Snow only store the type, leaving layers and texture
        // untouched.
        type = _type;
        if (type == ECloseViewType.Forest)
        {
            Init(type);
        }
        else if (type == ECloseViewType.Snow)
        {
            Init(type);
        }
    }

    void Awake()
    {
        m_Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        Init(type);
    }

    private void Init(ECloseViewType _type)
    {
        if (_type == ECloseViewType.Forest)
        {
            InitViewStruct(ref m_arrForest, ref arrTransForest);
            DisappearOther(_type);
            mtrl_Background.SetTexture("_MainTex", tex_BGForest);
        }
        else if (_type == ECloseViewType.Snow)
        {
            InitViewStruct(ref m_arrSnow, ref arrTransSnow);
            DisappearOther(_type);
            mtrl_Background.SetTexture("_MainTex", tex_BGSnow);
        }
    }

    private void InitViewStruct(ref ViewStruct[] vs, ref Transform[] arrTrans)
    {
        // Built once per theme, so later calls keep the depth scales computed the first time, even
        // if layers have since moved in z.
        if (vs != null)
            return;

        vs = new ViewStruct[arrTrans.Length];

        for (int i = 0; i != arrTrans.Length; i++)
        {
            Transform trans = arrTrans[i];
            // The depth scale falls linearly with z. With f_FarestDist 100, z 25 gives 0.75 and z
            // 0 gives 1, while z 150 clamps to 0, so that layer does not move.
            float scale = 1 - trans.position.z / f_FarestDist;
            scale = Mathf.Clamp(scale, 0, 1);
            vs[i] = new ViewStruct(arrTrans[i], scale);
        }
    }

    private void DisappearOther(ECloseViewType _type)
    {
        if (_type == ECloseViewType.Forest)
        {
            ShowView(ref arrTransForest, true);
            ShowView(ref arrTransSnow, false);
        }
        else if (_type == ECloseViewType.Snow)
        {
            ShowView(ref arrTransSnow, true);
            ShowView(ref arrTransForest, false);
        }
    }

    private void ShowView(ref ViewStruct[] vs, bool isShow)
    {
        if (vs == null)
            return;
        for (int i = 0; i != vs.Length; i++)
        {
            vs[i].Display(isShow);
        }
    }

    private void ShowView(ref Transform[] arrTrans, bool isShow)
    {
        for (int i = 0; i != arrTrans.Length; i++)
        {
            arrTrans[i].gameObject.SetActive(isShow);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.H))
            ChangeType(ECloseViewType.Snow);
        if (Input.GetKeyDown(KeyCode.N))
            ChangeType(ECloseViewType.Forest);

        ChooseMoveCloseView();
    }

    void ChooseMoveCloseView()
    {
        if (type == ECloseViewType.Forest)
        {
            MoveCloseView(m_arrForest);
        }
        else if (type == ECloseViewType.Snow)
        {
            MoveCloseView(m_arrSnow);
        }
    }

    void MoveCloseView(ViewStruct[] arrViewStruct)
    {
        if (arrViewStruct == null)
            return;
        // Uses the same speed choice as TrapBase.Update, so layers at scale 1 keep pace with the
        // obstacles.
        float playerMoveSpeed = PlayerManager.m_csPlayerCtrl.IsDead ? PlayerManager.m_csPlayerProperty.MoveSpeed : PlayerManager.m_csPlayerProperty.MoveSpeedSoft;

        for (int i = 0; i != arrViewStruct.Length; i++)
        {
            // The left limit is scaled per layer by OneBySpeedScale, so each layer wraps at its
            // own threshold.
            if (arrViewStruct[i].Trans.position.x <= f_LeftEdgeX * arrViewStruct[i].OneBySpeedScale)
            {
                ResetView(arrViewStruct[i]);
            }
            else
                arrViewStruct[i].Trans.position += Vector3.left * playerMoveSpeed * arrViewStruct[i].SpeedScale * Time.deltaTime;
        }
    }

    private void ResetView(ViewStruct vs)
    {
        Vector3 v3 = vs.Trans.position;
        // Transform is a reference type, so moving it through the copied struct still moves the
        // layer. For example, right edge 500 and factor 1 give x from 750 to 799, since the
        // integer Random.Range excludes 100.
        v3.x = f_RightEdgeX * vs.OneBySpeedScale + 200f + Random.Range(50, 100);
        vs.Trans.position = v3;
    }
}
