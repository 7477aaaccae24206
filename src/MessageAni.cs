/*
 * Plays a rise-and-fade for a message popup and destroys it once aniTime has elapsed.
 */
using UnityEngine.UI;
using UnityEngine;

public class MessageAni : MonoBehaviour
{
    protected float timer;
    protected bool showing;
    public float waitTime;
    public float aniTime = 1.0f;
    public float posY = 20.0f;
    public RectTransform rct;
    public AnimationCurve positionAc;
    public AnimationCurve alphaAc;
    public Image img;
    public Text txt;
    private Color ctemp;
    void Update()
    {
        // t runs from 0 to 1 over aniTime and samples both curves; timer grows after sampling, so
        // the first frame uses t = 0.
        float t = timer / aniTime;
        Vector3 vec;
        vec.x = vec.z = 0;
        vec.y = posY * positionAc.Evaluate(t);
        transform.localPosition = vec;
        ctemp.a = alphaAc.Evaluate(t);
        // Only the image alpha follows alphaAc; the text colour is left unchanged.
        img.color = ctemp;
        timer += Time.deltaTime;
        if (timer > aniTime)
        {
            HideAni();
        }
    }

    void Awake()
    {
        showing = true;
        ctemp = Color.white;
        timer = 0;
    }

    public void HideAni()
    {
        Destroy(gameObject);
    }

    public void SetText(string str)
    {
        txt.text = str;
    }
}
