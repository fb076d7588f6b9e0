/*
 * Plays a scripted story scene as a state machine driven from Update. Start picks an array of
 * lines: the debug number, the rebirth story or the level's current story. Each line is revealed
 * one character per textDispSec, and bracketed [tag=param] commands inside it run through
 * StoryCommand. A line that showed text waits for a tap, and one that showed none advances on its
 * own. Commands can fade, swap characters and backgrounds, play audio, end the story or open a
 * choice prefab that resumes through JumpToLabel.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class StoryManager : MonoBehaviour {

	public enum	STATE
	{
		NONE,
		FADE_IN,
		FADE_OUT,
		DISP_TEXT,
		TAP_WAITING,
		SCENE_CHANGE,
		STATE_CHANGE_WAITING,
		CHOICE_WAITING,
		GO_ENDING1,
		GO_ENDING2,
		GO_ENDING3,
	}

    public Text             messageText;
    public GameObject       cursorImage;
    public Image            fadeCover;
    public SpriteRenderer   bgSprite;
    public AudioSource      textAudio;
	public SpriteRenderer	faceSprite;
	public Sprite			waitingFace;
	public List<Sprite>		randomFaceList;

	/// <summary>
	/// Story lines from StoryMaster; dataIndex points into this array and currentTextData is the
	/// line being revealed.
	/// </summary>
	private string[]        storyMasterData;
    private string          currentTextData;

    /// <summary>
    /// Text shown so far on the current line; its length also paces the voice blips.
    /// </summary>
    private string          dispText;
    private int             dataIndex;      // 現在の文指定
    /// <summary>
    /// Read position within currentTextData, which counts tag characters too.
    /// </summary>
    private int             dispTextCount;  // テキスト表示数
    /// <summary>
    /// Time since the last step; the wait command makes it negative to add a pause.
    /// </summary>
    private float           timer;

	/// <summary>
	/// Seconds between revealed characters; at 0 one character is revealed per frame.
	/// </summary>
	public	float			textDispSec = 0.1f;

	private GameObject	    charaObject = null;
	private GameObject	    facePosObj = null;

	//デバッグ用のセーブキー
	private	string storyDebugModeStateSaveKey = "storyDebugModeState";	//デフォルトはfalse
	private	string storyDebugModeNoSaveKey = "storyDebugModeNo";		//初期値はゼロ

	/// <summary>
	/// Toggled by the voiceFlag command; configSeValue holds the SE setting, read once in Awake.
	/// </summary>
	private bool	isPlayVoice = true;
	private bool	configSeValue = true;

	private float	voicePitch = 1.0f;

	/// <summary>
	/// Public so other code can force a state, as StoryDebugManager does; Update acts on it every
	/// frame.
	/// </summary>
	public	STATE	state { get; set;}

    void Awake()
    {
        fadeCover.gameObject.SetActive(true);

		configSeValue = Config.GetConfigValue(Config.CONFIG_TYPE.SE);
    }

    void Start ()
    {
		if( IsDebugMode() )
		{
			storyMasterData = StoryMaster.GetStoryData(GetDebugModeNo());
		}
		else
		{
			// When the rebirth flag is 1, story -1 plays; SCENE_CHANGE clears the flag afterwards,
			// so that story plays once.
			if (1 == PlayerPrefs.GetInt("isPlayRebirthSpecialStory", 0))
			{
				// 0周の転生ストーリー
				storyMasterData = StoryMaster.GetStoryData(-1);
			}
			else
			{
				//マスターデータ①
				storyMasterData = StoryMaster.GetStoryData(FindObjectOfType<LevelManager> ().getCurrentLevelStory());
			}
		}

        _hideTapCursor();
        _initCurrentText();
        state = STATE.DISP_TEXT;
	}
	
	void Update ()
	{
		//顔を追尾させる。
		_updateFacePos();

        switch(state)
        {
            case STATE.FADE_IN:
                // Moving to STATE_CHANGE_WAITING right after starting keeps the coroutine from
                // starting again next frame; the coroutine returns the state to DISP_TEXT.
                StartCoroutine("_fadeIn");
                state = STATE.STATE_CHANGE_WAITING;
            	break;
            case STATE.FADE_OUT:
                StartCoroutine("_fadeOut");
                state = STATE.STATE_CHANGE_WAITING;
                break;
            case STATE.DISP_TEXT:
                _dispText();
                break;
            case STATE.TAP_WAITING:
                // A left-button press hides the cursor and moves to the next line.
                if( Input.GetMouseButtonDown(0) )
                {
                    _hideTapCursor();
                    _progressCurrentText();
                }
                break;
			case STATE.CHOICE_WAITING:
				// Nothing happens here; JumpToLabel is the method in this class that moves on from
				// a choice.
				break;
            case STATE.SCENE_CHANGE:
				//デバッグモードが解除されるまで、ストーリーのループを続ける。
				if( IsDebugMode() )
				{
					//ストーリーを戻して、永久にストーリーをループさせる。
					SetDebugModeState(false);
					// The debug flag is cleared before the reload, so the reloaded scene picks its
					// story by the non-debug path.
					Application.LoadLevel("story");
				}
				else
				{
					// 0周目の転生後１度しか行わないストーリーの後片付け
					if (1 == PlayerPrefs.GetInt("isPlayRebirthSpecialStory", 0))
					{
						PlayerPrefs.SetInt("isPlayRebirthSpecialStory", 0);
						PlayerPrefs.Save();
					}

					FindObjectOfType<LevelManager>().incrementCurrentLevelStory();
					// Read after the increment, so subtracting one reports the story that just
					// ended.
					if( GoogleAnalytics.instance) GoogleAnalytics.instance.SendScreenTitle("/StoryEnd/" + (FindObjectOfType<LevelManager>().getCurrentLevelStory() - 1).ToString());
                	Application.LoadLevel("scene_manager");
				}
                break;
            case STATE.GO_ENDING1:
				// The ending flag is saved before its ending scene loads.
				PlayerPrefs.SetInt(Define.ENDING_FLAG_1,1);
				PlayerPrefs.Save();
                Application.LoadLevel("ending");
                break;
            case STATE.GO_ENDING2:
				PlayerPrefs.SetInt(Define.ENDING_FLAG_2,1);
				PlayerPrefs.Save();
                Application.LoadLevel("ending2");
                break;
            case STATE.GO_ENDING3:
				PlayerPrefs.SetInt(Define.ENDING_FLAG_3,1);
				PlayerPrefs.Save();
                Application.LoadLevel("ending3");
                break;
			case STATE.STATE_CHANGE_WAITING:
				break;
        }
    }

    private void _dispText()
    {
        timer += Time.deltaTime;
        if( timer < textDispSec )
        {
            return;
        }

        // 見終わっていたら
        if( dispTextCount >= currentTextData.Length )
        {
            // Shown text means a tap is needed; a line of only commands, or one that ends right
            // after textReset, moves on at once.
            if( dispText.Length > 0 )
            {
				//顔を元に戻す
				_resetFaceSprite();
                _showTapCursor();
                state = STATE.TAP_WAITING;

            }else{
                // 何も対話内容がない場合はタップ待機せず次の演出へ
                _progressCurrentText();
            }
            return;
        }

        // One character per step; anything but '[' is appended to the shown text and resets the
        // timer.
        string textEle = currentTextData.Substring(dispTextCount, 1);
        dispTextCount++;

		switch(textEle){
			case "[":
			string tagStr = string.Empty;
			string paramStr = string.Empty;
			string checkStr = "tag";
			bool loop = true;

			// Reads up to ']': spaces are dropped, characters before '=' form the tag and those
			// after it the param; e.g. "[bg = room]" gives tag bg and param room.
			while(loop){
				string tag = currentTextData.Substring(dispTextCount, 1);
				dispTextCount++;
				switch(tag){
					case "=":
						checkStr = "param";
						break;
					case " ":
						break;
					case "]":
						loop = false;
						break;
					default:
						if( checkStr == "tag" ){
							tagStr += tag;
						}else{
							paramStr += tag;
						}
						break;					
				}
			}
				// Returns without resetting the timer, so after a command other than wait the next
				// character comes next frame, and the face is not changed.
				StoryCommand(tagStr,paramStr);
                return;
            default:
                // Length is checked before appending, so the blip plays on the 1st, 3rd, 5th and
                // later odd characters, at a pitch within 0.1 of voicePitch.
                if( dispText.Length % 2 == 0 && isPlayVoice && configSeValue)
                {
					textAudio.pitch = Random.Range(voicePitch - 0.1f,voicePitch + 0.1f);
                    textAudio.PlayOneShot(textAudio.clip);
                }
                dispText += currentTextData.Substring(dispTextCount - 1, 1);
                messageText.text = dispText;
                break;
        }
		timer = 0f;

		//しゃべっている途中で顔を替える。
		_updateFaceSprite();
    }

	private void StoryCommand(string command, string param){
		switch(command){
		case "wait":
			float waitTime = float.Parse(param, System.Globalization.CultureInfo.InvariantCulture);
			// A negative timer delays the next step: with wait=1.5 and textDispSec 0.1, about 1.6
			// seconds pass.
			timer = waitTime * -1;

			//wait中は顔を元に戻す。
			_resetFaceSprite();

			break;
		case "bg":
            bgSprite.sprite = Resources.Load<Sprite>("Sprite/bg/" + param);
			break;
		case "chara":
			//新キャラクラーに切り替える
            GameObject CharaObj = (GameObject)Resources.Load("Prefab/chara_story/" + param);
            Vector3 pos = new Vector3(0, 0, -1);
            GameObject newCharaObject = Instantiate(CharaObj, pos, Quaternion.identity) as GameObject;
			// The new character is created before the previous one is destroyed; facePosObj then
			// comes from the new one's child named face_pos, the last such child if several match.
			Destroy(charaObject);
			charaObject = newCharaObject;

			//キャラクターから顔の位置コンポに参照を渡す
			Transform[] transforms = charaObject.GetComponentsInChildren<Transform>();
			foreach(Transform t in transforms)
			{
				if(t.gameObject.name == "face_pos") facePosObj = t.gameObject;
			}

			//切り替えた瞬間に顔を出す。
			_updateFacePos();
			_resetFaceSprite();

			break;
		case "se":
			AudioManager.Instance.PlaySe(param, 1f);
			break;
		case "bgm":
            AudioManager.Instance.PlayBgm(param);
			break;
		case "bgmFadeOut":
			AudioManager.Instance.StopBgm();
			break;
		case "bgmCrossFade":
			AudioManager.Instance.PlayBgmCrossFade(param);
			break;
		case "bgmStop":
			AudioManager.Instance.StopBgmImmediately();
			break;
        case "fadeOut":
            state = STATE.FADE_OUT;
            break;
        case "fadeIn":
            state = STATE.FADE_IN;
            break;
		case "storyEnd":
			state = STATE.SCENE_CHANGE;
			break;
        case "ending":
            state = STATE.GO_ENDING1;
            break;
        case "ending2":
            state = STATE.GO_ENDING2;
            break;
        case "ending3":
            state = STATE.GO_ENDING3;
            break;
        case "choice":
            // Loads a UI prefab by name and holds the state in CHOICE_WAITING until JumpToLabel
            // moves it on.
            Instantiate((GameObject)Resources.Load("Prefab/ui/" + param));
            state = STATE.CHOICE_WAITING;
            break;
		// Labels matter only as targets for JumpToLabel.
		case "label":
			//コマンド処理の邪魔をしないように、ただ通過していく。
            break;
		case "textSpeed":
			textDispSec = float.Parse(param, System.Globalization.CultureInfo.InvariantCulture);
            break;
        case "voiceFlag":
			isPlayVoice = bool.Parse(param);
			break;
        case "textReset":
            dispText = string.Empty;
            messageText.text = string.Empty;
            break;
        case "skipTap":
            _hideTapCursor();
            // Moves to the next line at once; _dispText then returns, and the new line starts on
            // the next frame.
            _progressCurrentText();
            break;
		case "voicePitch":
			voicePitch = float.Parse(param, System.Globalization.CultureInfo.InvariantCulture);
			break;
		}
	}
   
    private void _initCurrentText()
    {
        _resetDispText();
        dataIndex = 0;
        currentTextData = storyMasterData[dataIndex];
    }

    private void _progressCurrentText()
    {
        _resetDispText();

        dataIndex++;
        // True while dataIndex is still inside the array; past the last line the story ends.
        if( storyMasterData.Length >= (dataIndex + 1) )
        {
			//現在のデータ更新
            currentTextData = storyMasterData[dataIndex];
            state = STATE.DISP_TEXT;
        }
        else
        {
            state = STATE.SCENE_CHANGE;
        }
    }

    private void _resetDispText()
    {
        timer = 0f;
        dispTextCount = 0;
        dispText = string.Empty;
        messageText.text = string.Empty;
    }

    private void _showTapCursor()
    {
        cursorImage.SetActive(true);
    }

    private void _hideTapCursor()
    {
        cursorImage.SetActive(false);
    }

	private void _updateFaceSprite()
    {

		//前とは違う顔特徴を毎回、ランダムでセットする。
		while(true)
		{
			// Re-rolls until the pick differs from the sprite shown now, so the face changes on
			// each call.
			int rand = Random.Range(0,randomFaceList.Count);
        	if(randomFaceList[rand] != faceSprite.sprite)
			{
	            faceSprite.sprite = randomFaceList[rand];
				break;
			}
		}
    }

 	private void _resetFaceSprite()
    {
        faceSprite.sprite = waitingFace;
    }


    /// <summary>
    /// Both fade coroutines call Toggle on the same tween, so the fade direction depends on that
    /// tween's current state; each waits the tween's duration, then resumes text.
    /// </summary>
    private IEnumerator _fadeIn()
    {
        fadeCover.GetComponent<uTools.uTweenAlpha>().Toggle();
        yield return new WaitForSeconds(fadeCover.GetComponent<uTools.uTweenAlpha>().duration);
        state = STATE.DISP_TEXT;
    }
    
    private IEnumerator _fadeOut()
    {
        fadeCover.GetComponent<uTools.uTweenAlpha>().Toggle();
        yield return new WaitForSeconds(fadeCover.GetComponent<uTools.uTweenAlpha>().duration);
        state = STATE.DISP_TEXT;
    }

	public void SetDebugModeState(bool state)
	{
		// Saved as 1 or 0; IsDebugMode checks for 1, so a missing key means off.
		PlayerPrefs.SetInt(storyDebugModeStateSaveKey, state == true ? 1 : 0);
		PlayerPrefs.Save();
	} 

 	private	bool IsDebugMode()
	{
		return PlayerPrefs.GetInt(storyDebugModeStateSaveKey,0) == 1;
	} 

	public void SetDebugModeNo(int no)
	{
		PlayerPrefs.SetInt(storyDebugModeNoSaveKey, no);
		PlayerPrefs.Save();
	} 

 	private	int GetDebugModeNo()
	{
		// Gives 0 when the number was never set.
		return PlayerPrefs.GetInt(storyDebugModeNoSaveKey,0);
	} 

	private void	_updateFacePos(){
		//顔を追尾させる。
		if(charaObject && facePosObj)
		{
			faceSprite.transform.position = facePosObj.transform.position;
			faceSprite.transform.localScale = charaObject.transform.localScale;
		}
	}

    /// <summary>
    /// Scans forward from the line after the current one for a [label=labelName] tag, running no
    /// commands and showing nothing. When the tag is found, display resumes on that line just after
    /// it. If no match is found, the story ends.
    /// </summary>
    public void JumpToLabel(string labelName)
    {
        if (GoogleAnalytics.instance) GoogleAnalytics.instance.SendScreenTitle("/StoryChoice/" + labelName);
        while (true)
        {
            _resetDispText();

            dataIndex++;
            if (storyMasterData.Length >= (dataIndex + 1))
            {
                //現在のデータ更新
                currentTextData = storyMasterData[dataIndex];

                while (true)
                {
                    if (dispTextCount >= currentTextData.Length)
                    {
                        break;
                    }

                    string textEle = currentTextData.Substring(dispTextCount, 1);
                    dispTextCount++;

                    if (textEle == "[")
                    {
                        string tagStr = string.Empty;
                        string paramStr = string.Empty;
                        string checkStr = "tag";
                        bool loop = true;

                        while (loop)
                        {
                            string tag = currentTextData.Substring(dispTextCount, 1);
                            dispTextCount++;
                            switch (tag)
                            {
                                case "=":
                                    checkStr = "param";
                                    break;
                                case " ":
                                    break;
                                case "]":
                                    loop = false;
                                    break;
                                default:
                                    if (checkStr == "tag")
                                    {
                                        tagStr += tag;
                                    }
                                    else
                                    {
                                        paramStr += tag;
                                    }
                                    break;
                            }
                        }

                        // Tags other than the matching label are passed over here, not executed.
                        if (tagStr == "label")
                        {
                            if(paramStr == labelName){
                                state = STATE.DISP_TEXT;
                                return;
                            }  
                        }
                    }
                }
            }
            else
            {
                state = STATE.SCENE_CHANGE;
                break;
            }
        }
    }
}
