/*
 * Holds the character list, restores each entry's saved unlock flag at Start, and tracks the
 * active character index, announcing each change through OnActiveCharacterChanged.
 * BDGameController calls coCheckUnlock with the final score after a round, which unlocks at most
 * one qualifying character and shows a message for it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BD_CharacterManager : MonoBehaviour
{
    public List<BD_CharacterDB> characters;

    public static BD_CharacterManager instance;

    private int _activeCharacterIndex;
    public int activeCharacterIndex {
        get
        {
            return _activeCharacterIndex;
        }
        set
        {
            // The event fires on every assignment, even for the same index, so listening platforms
            // replay their select animation.
            _activeCharacterIndex = value;
            if (OnActiveCharacterChanged != null)
            {
                OnActiveCharacterChanged(activeCharacterIndex);
            }
        }
    }

    public static event System.Action<int> OnActiveCharacterChanged;

    void OnEnable()
    {
        BDGameController.OnGameOver += BDGameController_OnGameOver;
    }

    void OnDisable() {
        BDGameController.OnGameOver -= BDGameController_OnGameOver;    
    }

    void BDGameController_OnGameOver(float score)
    {
    }

    public IEnumerator coCheckUnlock(float score)
    {
        // Stops after the first newly unlocked entry in list order. Example: thresholds 50 and 100
        // with a score of 120 unlock only the first still-locked entry; the other qualifies again
        // after a later round.
        foreach (var c in characters)
        {
            if (!c.unlocked &&
                c.unlock_condition == BD_CharacterDB.CHAR_UNLOCK_CONDITION.final_score &&
                c.unlock_value <= score)
            {
                c.setUnlock(true);
                //show unlock message
                var box = GameUtil.createMessageBox("Congraturations", c.name + " is unlocked! Now you can play with " + c.name + "!", "OK", null);

                yield return StartCoroutine(box.show());
                box.close();
                yield break;
            }
        }
        yield return null;
    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        foreach (var c in characters)
        {
            c.loadUnlocked();
        }
    }

    void Update()
    {

    }

    public BD_CharacterDB getCharacterAt(int index)
    {
        return characters[index];
    }

    public BD_CharacterDB getRandomUnlockedCharacter()
    {
        // Redraws until an unlocked entry turns up, with no other exit, so at least one character
        // must be unlocked.
        var r = characters[UnityEngine.Random.Range(0, characters.Count)];
        while (!r.unlocked)
        {
            r = characters[UnityEngine.Random.Range(0, characters.Count)];
        }
        return r;
    }
}
