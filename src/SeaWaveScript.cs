/*
 * Fades a set of wave objects in a loop, each wave 0.5 s behind the previous one, and replays the
 * attached Animation each loop.
 */
using UnityEngine;
using System.Collections;

public class SeaWaveScript: MonoBehaviour 
{

    [SerializeField]
    private Transform[] waveT;

    private int wavetLength;
    private Material[] waveAlpha;

    float val;
    bool isOn;


    float randomWait;

    void Awake()
    {
        wavetLength = waveT.Length;

        waveAlpha = new Material[wavetLength];

        for (int i = 0; i < wavetLength; i++)
        {
            // Renderer.material gives each renderer its own material instance, so the tint is set
            // per wave.
            waveAlpha[i] = waveT[i].GetComponent<Renderer>().material;
        }
    }

	// Use this for initialization
	IEnumerator Start () 
    {
        // A random 0 to 4 s delay keeps separate wave groups out of step.
        randomWait = Random.Range(0f, 4f);

        yield return new WaitForSeconds(randomWait);

        isOn = true;

        randomWait = Random.Range(0f, 1f);
        GetComponent<Animation>().Play();

    }
    void Update()
    {
        if (!isOn) return;

        for (int i = 0; i < wavetLength; i++)
        {
            // Mathf.Lerp clamps, so wave i keeps alpha 0.5 until val reaches 0.5 * i and fades to
            // 0 by 0.5 * i + 1.
            waveAlpha[i].SetColor("_TintColor", new Color(0.3f, 0.3f, 0.3f, Mathf.Lerp(0, 0.5f, 1 - (val - 0.5f * i))));
        }

        // With three waves the loop restarts after 4 to 5 s.
        if (val > 1 + wavetLength + randomWait)
        {
            randomWait = Random.Range(0f, 1f);
            val = 0;
            GetComponent<Animation>().Rewind();
            GetComponent<Animation>().Play();
        }

        val += Time.deltaTime;
    }
}
