/*
 * Tracks the letters of a per-level word as on-screen tiles and marks them found as characters are
 * reported. It also pops up an info or completion screen for a fixed time. InitLevelWord clears
 * the previous tiles and builds the word chosen by the stored "Level". UpdateLattersinInfo marks
 * the first unfound matching tile and sets Active, which Update turns into a screen show plus a
 * countdown that hides it again. The class also shows and hides the level-finished notification,
 * pausing the game while it is up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class TooltipLastterController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until this component has started.
    /// </summary>
    public static TooltipLastterController Instance;

    [SerializeField]
    public List<Letter> AllLettersForWord;

    public GameObject PrefabLeter;
    public Transform ParentForLetters;
    public ScreenBase ActivateInfoScreen;
    public ScreenBase CouponeGetScreen;
    public ScreenBase CompliteWordScreen;
    public UILabel Label;
    public UILabel LabelTextCongratulations;
    public ScreenBase LevelInfoScreen;
    /// <summary>
    /// Grows by 1000 on each Update that handles a request while the word is complete.
    /// </summary>
    public int PontWords;
    public bool WordDone;
    public UISprite spritesForClear;
    /// <summary>
    /// True while a shown info or completion screen is counting down to its hide.
    /// </summary>
    private bool show;
    public float timerShow;
    private readonly float defoultTimer = 5;
    /// <summary>
    /// Set to request a popup; Update consumes the request on the next frame and clears it.
    /// </summary>
    public bool Active;
    public void InitLevelWord()
    {
        // spritesForClear holds only the last tile built for a "-" character, and that tile is not
        // in AllLettersForWord.
        if (spritesForClear != null)
        {
            Destroy(spritesForClear.gameObject);
        }

        foreach (var letter in AllLettersForWord)
        {
            Destroy(letter.Sprite.gameObject);
        }

        AllLettersForWord.Clear();
        // Levels 1 to 3 map to WordsGame entries 0 to 2, and any other value leaves no tiles.
        // Levels 2 and 3 also set Active, so a popup shows on the next Update.
        switch (PlayerPrefs.GetInt("Level"))
        {
            case 1:
                this.InitWord(WordsGame[0]);
                break;
            case 2:
                this.InitWord(WordsGame[1]);
                this.Active = true;
                break;
            case 3:
                this.InitWord(WordsGame[2]);
                this.Active = true;
                break;
            default:
                break;
        }
        // WordDone is reset even when Active was just set, so that popup is the info screen.
        WordDone = false;
    }
    public void UpdateLattersinInfo(string charater)
    {
        Active = true;
        foreach (Letter letter in AllLettersForWord)
        {
            // Only the first unfound tile with exactly this text is marked, so a repeated letter
            // is found one report at a time. In "CRISTMAS" the first "S" report marks index 4 and
            // the second marks index 7.
            if (!letter.Find && charater == letter.Label.text)
            {
                letter.Find = true;
                letter.Label.color = Color.red;
                break;
            }
        }

        // An empty tile list counts as done.
        bool doneGame = true;

        for (var index = 0; index < this.AllLettersForWord.Count; index++)
        {
            if (!this.AllLettersForWord[index].Find)
            {
                doneGame = false;
            }
        }

        if (doneGame)
        {
            WordDone = true;
            this.Active = true;
        }
    }

    public string[] WordsGame = new[] { "CRISTMAS", "GAME", "COLA" };

    void Start()
    {
        PontWords = 0;
        Instance = this;
    }
    void InitWord(string word)
    {
        ParentForLetters.localPosition = new Vector2(0, ParentForLetters.localPosition.y);
        var letters = word.ToCharArray();
        // Integer half of the length, used to centre the row: 8 letters give 4, which shifts the
        // row left by 100 units.
        int halfCount = letters.Count() / 2;
        // The prefab is activated so that its clones start active, and it is hidden again after
        // the loop.
        PrefabLeter.gameObject.SetActive(true);
        for (int index = 0; index < letters.Count(); index++)
        {
            if (letters[index].ToString() == "-")
            {
                // A "-" gets a tile but no Letter, so it never has to be found.
                var letterObject = (GameObject.Instantiate(PrefabLeter));
                letterObject.transform.SetParent(ParentForLetters);
                // Tiles sit 25 units apart from the prefab's own x, spaced by index with "-"
                // positions counted.
                letterObject.transform.localPosition = new Vector3(PrefabLeter.transform.localPosition.x + (index * 25), PrefabLeter.transform.localPosition.y);
                letterObject.transform.localScale = PrefabLeter.transform.localScale;
                var spriteLetterBackground = letterObject.GetComponent<UISprite>();
                spritesForClear = spriteLetterBackground;
                var labelLetter = letterObject.GetComponentInChildren<UILabel>();
                labelLetter.text = letters[index].ToString();
            }
            else
            {
                var letterObject = (GameObject.Instantiate(PrefabLeter));
                letterObject.transform.SetParent(ParentForLetters);
                letterObject.transform.localPosition = new Vector3(PrefabLeter.transform.localPosition.x + (index * 25), PrefabLeter.transform.localPosition.y);
                letterObject.transform.localScale = PrefabLeter.transform.localScale;
                var spriteLetterBackground = letterObject.GetComponent<UISprite>();
                var labelLetter = letterObject.GetComponentInChildren<UILabel>();
                labelLetter.text = letters[index].ToString();

                Letter letterOfWord = new Letter(spriteLetterBackground, labelLetter, false);

                AllLettersForWord.Add(letterOfWord);
            }
        }

        // Starts from the x of 0 set above, so "GAME" (half count 2) ends at -50.
        ParentForLetters.localPosition = new Vector2((ParentForLetters.localPosition.x - (halfCount * 25)), ParentForLetters.localPosition.y);
        PrefabLeter.gameObject.SetActive(false);
        // Every new word restarts the popup countdown.
        timerShow = defoultTimer;
    }

    void Update()
    {

        if (Active)
        {
            if (WordDone)
            {
                // Runs once per request while WordDone stays true, so each later request adds
                // another 1000.
                PontWords += 1000;
                // The completion popup takes the place of an info popup still showing.
                ActivateInfoScreen.Hide();
                CompliteWordScreen.Show();
            }
            else
            {
                ActivateInfoScreen.Show();
            }
            show = true;
            Active = false;
        }
        if (show)
        {
            // Counts down defoultTimer, 5 seconds, from the moment the screen is shown.
            timerShow -= Time.deltaTime;
            if (timerShow <= 0)
            {
                timerShow = defoultTimer;
                show = false;
                // WordDone is read again at hide time; a completed word has already hidden the
                // info popup.
                if (WordDone)
                {
                    CompliteWordScreen.Hide();
                }
                else
                {
                    ActivateInfoScreen.Hide();
                }
            }
        }
    }

    /// <summary>
    /// Returns the text of the first unfound tile in word order, or an empty string when every tile
    /// is found or there are no tiles.
    /// </summary>
    public string GetNextLetter()
    {
        for (var index = 0; index < this.AllLettersForWord.Count; index++)
        {
            if (!this.AllLettersForWord[index].Find)
            {
                return this.AllLettersForWord[index].Label.text;
            }
        }

        return string.Empty;
    }

    public void LevelNotificaion(int level)
    {
        // Level 3 writes only the main label; other levels also set the congratulations label.
        if (level == 3)
        {
            Label.text = string.Format("Grattis!\n Du har klarat spelet!");
        }
        else
        {
            Label.text = string.Format("Nivå {0} är klar",level);
            LabelTextCongratulations.text = "Grattis";
        }
        // Pauses the game and raises the animator's LevelDone flag while the level screen is
        // shown.
        InGameScriptCS.Instance.bGamePaused = true;
        PlayerController.Instance.transform.GetComponent<Animator>().SetBool("LevelDone", true);
        LevelInfoScreen.Show();
    }

    public void NotificaionHide()
    {
        LevelInfoScreen.Hide();
        // Clears both LevelDone and Run on the player's animator.
        PlayerController.Instance.transform.GetComponent<Animator>().SetBool("LevelDone", false);
        PlayerController.Instance.transform.GetComponent<Animator>().SetBool("Run", false);
    }

    [Serializable]
    public class Letter
    {
        public Letter(UISprite sprite, UILabel label, bool find)
        {
            Sprite = sprite;
            Label = label;
            Find = find;
        }

        public UISprite Sprite;

        public UILabel Label;

        public bool Find;
    }


}
