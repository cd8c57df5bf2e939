/*
 * Keeps the trainer, trainee and quote panel references and runs a round loop: after a one-second
 * countdown it repeats an empty round setup followed by a 2.2-second wait.
 */
using UnityEngine;
using System.Collections;

public class BDGameQuoteController : MonoBehaviour
{
    public static BDGameQuoteController instance;
    public BD_Character trainer;
    public BD_Character trainee;
    public BD_QuotePanelControl quotePanel;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(coGameStart());
    }

    void Update()
    {

    }

    IEnumerator coGameStart()
    {
        yield return StartCoroutine(coCountDown());
        while (!isGameOver())
        {
            prepareRound();
            yield return StartCoroutine(coRound());
        }
    }

    IEnumerator coCountDown()
    {
        print("count down");
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Returns false unconditionally, so the loop in coGameStart runs for as long as the object
    /// lives.
    /// </summary>
    bool isGameOver()
    {
        return false;
    }

    void prepareRound()
    {
        
    }

    IEnumerator coRound()
    {
        yield return new WaitForSeconds(2.2f);
    }
}
