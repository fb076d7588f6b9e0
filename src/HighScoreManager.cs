/*
 * Shows the saved high score and, once a leaderboard rank is known, alternates it with the rank
 * every two seconds. Every ten seconds it reports the high score through GameCenter if it is
 * higher than the last score accepted. Each accepted report fetches the rank again, which turns on
 * rank display when it is above 0. The first rank fetch happens once, as soon as GameCenter
 * reports it is available.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class HighScoreManager : MonoBehaviour
{
	public GameObject scoreContainer;
	public GameObject scoreUpdateImage;
	public GameObject rankContainer;
	public Text scoreText; // score
	public Text rankText;

	private uTools.uTweenScale updateTween;

	/// <summary>
	/// Also used to hold off rank display until a positive rank arrives.
	/// </summary>
	private int rank; //0: not get 1: rank1

	private bool isDispRank = false;
	private float timer = 0;
	private float DISP_CHANGE_INTERVAL = 2;

	private float sendScoreTimer = 0;
	private float SEND_SCORE_INTERVAL = 10;

	private bool isFirstGetRank = false;
	/// <summary>
	/// Set only from a successful report callback, so a failed report is tried again at the next
	/// ten-second tick.
	/// </summary>
	private decimal lastSentScore = 0;

	private enum DISP_MODE {
		SCORE,
		RANK,
	}
	private DISP_MODE dispMode;

	private long MAX_RANKING_SCORE = long.MaxValue;

	// Use this for initialization
	void Start ()
	{
		GameCenter.Auth();
		UpdateScoreText();
		updateTween = scoreUpdateImage.GetComponent<uTools.uTweenScale> ();
		scoreUpdateImage.SetActive (false);
		scoreContainer.gameObject.SetActive (true);
		rankContainer.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		timer += Time.deltaTime;
		// Both display setters reset the timer, so each view stays at least DISP_CHANGE_INTERVAL
		// seconds.
		if (timer > DISP_CHANGE_INTERVAL) {
			if (dispMode == DISP_MODE.SCORE && isDispRank) {
				SetDispModeRank ();
			} else {
				SetDispModeScore ();
			}
			if(!isFirstGetRank && rank == 0 && IsAvailableRanking()) {
				isFirstGetRank = true;

				//once do UpdateRank because send score when GC login success
				UpdateRank ();
			}
			scoreUpdateImage.SetActive (false);
		}

		sendScoreTimer += Time.deltaTime;
		if (sendScoreTimer > SEND_SCORE_INTERVAL) {
			sendScoreTimer = 0;
			SendScore ();
		}
	}

	void SetDispModeScore()
	{
		timer = 0;
		scoreContainer.gameObject.SetActive (true);
		rankContainer.gameObject.SetActive (false);
		dispMode = DISP_MODE.SCORE;
	}

	void SetDispModeRank()
	{
		timer = 0;
		scoreContainer.gameObject.SetActive (false);
		rankContainer.gameObject.SetActive (true);
		dispMode = DISP_MODE.RANK;
	}

	/// <summary>
	/// Plays the bump effect and forces the score view only when the saved high score was actually
	/// raised.
	/// </summary>
	public void SetCurrentScore(decimal num)
	{
		bool updated = HighScore.UpdateHighScore (num);

		if (updated) {
			AudioManager.Instance.PlaySe ("decision17", 0.4f);
			UpdateScoreText ();

			scoreUpdateImage.SetActive (true);
			updateTween.Reset ();
			updateTween.from = new Vector3 (.7f, .7f, .7f);
			updateTween.duration = .3f;
			updateTween.easeType = uTools.EaseType.easeOutBounce;
			updateTween.Play (uTools.PlayDirection.Forward);

			SetDispModeScore ();
		}
	}

	private void SendScore()
	{
		decimal highScore = HighScore.Get ();
		if (highScore <= lastSentScore) {
			return;
		}
		// The explicit decimal-to-long cast throws on overflow, so values above long.MaxValue are
		// clamped first.
		long score = highScore > MAX_RANKING_SCORE ? MAX_RANKING_SCORE : (long)highScore;
		GameCenter.ReportScore (Define.LEADERBOARD_ID, score, (success) => {
			if (success) {
				lastSentScore = highScore;
				UpdateRank ();
			}
		});
	}

	private void UpdateRank()
	{
		GameCenter.GetRank (Define.LEADERBOARD_ID, (result) => {
			rank = result;
			isDispRank = rank > 0;
			rankText.text = "rank " + rank.ToString ();
		});
	}

	private void UpdateScoreText()
	{
		scoreText.text = NumStringConverter.NumConvertToDispString (HighScore.Get ());
	}

	public void OnShowLeaderBoardButtonClick()
	{
		GameCenter.ShowLeaderboardUI ();
	}

	public bool IsAvailableRanking()
	{
		return GameCenter.IsAvailable ();
	}
}
