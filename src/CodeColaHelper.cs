/*
 * Sends a code with a user id to the game server and shows the answer as a draggable NGUI sprite
 * with a label under _scrollRoot. StartCheckCode checks the length, then the CheckCode coroutine
 * posts the form. A reply of "1" grants the reward through LifeManager.BottleCap and shows the
 * default success text, while any other reply or a transport error is shown as it is.
 * GetCountCodes separately posts a count request and caches the parsed integer that
 * GetCountCodesUser returns. _fbUid is set only by StartCheckCode, so the count request depends on
 * a check having run first.
 */
using UnityEngine;
using System.Collections;

public class CodeColaHelper: MonoBehaviour {

  private const int MAX_CODE_LENGTH = 9;

  public static CodeColaHelper Instance;

  private string _fbUid;
  private int	 _Count;
  private GameObject _EnterCode;

  public UIAtlas _atlas;
  public string _spriteName;
  public GameObject _scrollRoot;
  public UIFont _font;

  // Use this for initialization
  void Start () 
  {
    // Keeps the first instance, so a second helper never replaces it.
    if (Instance == null)
    {
      Instance = this;
    }

    // GameObject.Find only sees active objects, so this is null if EnterCode is inactive at Start.
    _EnterCode = GameObject.Find("EnterCode");
  }

  private void AddAnswerWindow(string Result)
  {
    UISprite Sprite_CodeAnswer = NGUITools.AddSprite(_scrollRoot, _atlas, _spriteName);

    Sprite_CodeAnswer.gameObject.AddComponent<UIDragPanelContents>();
    Sprite_CodeAnswer.gameObject.AddComponent<BoxCollider>();
    // The collider matches the 450x450 sprite, so clicks anywhere on the window reach it.
    Sprite_CodeAnswer.gameObject.GetComponent<BoxCollider>().size = new Vector3(450, 450, 0);

    Sprite_CodeAnswer.type = UISprite.Type.Simple;
    Sprite_CodeAnswer.width  = 450;
    Sprite_CodeAnswer.height = 450;
    
    UILabel Label_CodeAnswer = NGUITools.AddChild<UILabel>(Sprite_CodeAnswer.gameObject);
    Label_CodeAnswer.name = "Answer";
    Label_CodeAnswer.pivot = UIWidget.Pivot.Left;
    Label_CodeAnswer.font = _font;

    if(Result == null)
    {
      Label_CodeAnswer.text = "Good Job!\n You got 2 lifes.\n Tap to close.";
    }
    else
    {
      Label_CodeAnswer.text = Result;
    }

    Label_CodeAnswer.depth = 80;
    
    Label_CodeAnswer.transform.localPosition = new Vector3(-152f, -14f, -1f);
    Label_CodeAnswer.transform.localScale    = new Vector3(1.04f, 1f, 1f);
    
    Sprite_CodeAnswer.gameObject.AddComponent<ClickScript>();
  }

	public void StartCheckCode(string Code)
	{
    _fbUid = "fb_id_test";
    // Only exactly MAX_CODE_LENGTH (9) characters are sent. For example, an 8-character code shows
    // the wrong-length window and makes no request. A null Code throws here.
    if(Code.Length == MAX_CODE_LENGTH)
    {
      StartCoroutine(CheckCode(_fbUid, Code));
    }
    else
    {
      AddAnswerWindow("Wrong length!\nTap to close.");
    }
	}

  private IEnumerator CheckCode(string fbUid, string Code)
  {
    WWWForm form = new WWWForm();
    form.AddField("CheckCode", 1);
    form.AddField("fb_uid", fbUid);
    form.AddField("code", Code);

    WWW download = new WWW("https://game.example/NewSantaRunner/RequestCheck.php", form);
    
    yield return download;

    if(!string.IsNullOrEmpty(download.error))
    {
      AddAnswerWindow(download.error + "\nTap to close.");
    }
    else if(download.text == "1")
    {
      // Only a body of exactly "1" counts as success. Any other body, including an empty one, is
      // shown to the user.
      LifeManager.BottleCap();
      AddAnswerWindow(null);
    }
    else
    {
      AddAnswerWindow(download.text);
    }
    yield break;
  }

  public void GetCountCodes()
  {
    StartCoroutine(GetCount());
  }

  IEnumerator GetCount()
  {
    WWWForm form = new WWWForm();
    form.AddField("GetCountCodes", 1);
    form.AddField("fb_uid", _fbUid);
    WWW download = new WWW("https://game.example/NewSantaRunner/RequestCheck.php", form);
    yield return download;

    int count;
    // On an error or a non-integer body, _Count keeps its previous value, which is 0 before any
    // good reply.
    if(string.IsNullOrEmpty(download.error) && int.TryParse(download.text, out count))
    {
      _Count = count;
    }
    yield break;
  }

  /// <summary>
  /// Returns the cached value, which changes only after a GetCount request finishes, so a read
  /// right after GetCountCodes still sees the old count.
  /// </summary>
  public int GetCountCodesUser()
  {
    return _Count;
  }
}
