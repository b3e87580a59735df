/*
 * Runs challenge mode. Each fixed step lifts the camera and player by a speed that grows with time
 * since Start. Each frame, while the game-over panel is hidden, it raises the score, counts down a
 * frame timer, and spawns a random obstacle group above the camera. It ends the game once no
 * Dot-tagged objects remain. Start must run first, because FallDownSpeed is measured from
 * startTime.
 */
using UnityEngine;
using Apps;
using System.Collections.Generic;
using Challenge.Panels;

namespace Challenge {
	/// <summary>
	/// チャレンジモードのゲーム全体を制御するクラス
	/// </summary>
	public class Controller : MonoBehaviour {

        /// <summary>
        /// Gets the running score each frame and the game-over flag at the end.
        /// </summary>
        public HeaderBar headerBar;

        /// <summary>
        /// Its active state also serves as the stop flag checked at the top of Update.
        /// </summary>
        public GameOverPanel gameOverPanel;

        /// <summary>
        /// プレイヤーへの参照。
        /// </summary>
        public Player player;
        /// <summary>
        /// 障害物の群。
        /// </summary>
        public List<GameObject> obstacleGroupList = new List<GameObject>();

        float startTime;

        /// <summary>
        /// 障害物出現時間のクールタイムを管理する変数
        /// </summary>
        int coolDownTimer;

        /// <summary>
        /// 複製元の障害物の群のリスト。Inspector で設定する。
        /// </summary>
        public List<GameObject> originalObstacleGroupList;
        /// <summary>
        /// 1つ前の障害物の群の ID。
        /// </summary>
        private int beforeIndex = -1;

        /// <summary>
        /// プレイヤーのスコア。
        /// </summary>
        private int score;

        /// <summary>
        /// ドットの落下速度。
        /// </summary>
        float FallDownSpeed {
            // Grows linearly with elapsed time. At start it is 0.02 per fixed step; after 100
            // seconds it is (1 + 1) * 0.02 = 0.04.
            get { return (1 + (Time.time - startTime) / 100f) * 0.02f; }
        }

        /// <summary>
        /// 読み込み専用のプロパティ。ゲームの難易度による障害物の発生間隔。
        /// </summary>
        int ObstacleAppearInterval {
            get {
                // Counted in Update frames and truncated by the cast: 1.8 / 0.02 = 90 frames at
                // start, 45 after 100 seconds.
                return (int)(1.8f / FallDownSpeed);
            }
        }

        /// <summary>
        /// 読み込み専用のプロパティ。ゲームが終了したらtrue、違う場合 false。
        /// </summary>
        bool IsGameOver {
            get {
                return GameObject.FindGameObjectsWithTag(Tag.Dot).Length == 0;
            }
        }

		// Use this for initialization
		void Start () {
            // 広告を非表示にする
            AdMobManager.instance.hide();

            score = 0;
            headerBar.Score = score;

            startTime = Time.time;
        }

		// Update is called once per frame
		void FixedUpdate () {
            // Camera and player move by the same amount, so the player keeps its place on screen.
            Camera.main.transform.position += Vector3.up * FallDownSpeed;
            player.transform.position += Vector3.up * FallDownSpeed;
        }

        /// <summary>
        /// Once the panel is active, this returns early, so scoring stops and the game-over block
        /// below runs only once.
        /// </summary>
        void Update () {
		    // ゲームオーバーパネルが表示中なら、更新が必要ないので、何もやらない
            if (gameOverPanel.gameObject.activeSelf) return;

		    // スコアをインクリメント
            score++;
            // カンバスに表示するため
            headerBar.Score = score;
		    // 更新時間が経過する前に、障害物の群を作る必要がないから、
            coolDownTimer--;
            // coolDownTimer starts at 0, so the first frame already drops it to -1 and spawns a
            // group at once.
            if (coolDownTimer < 0) {
                coolDownTimer = ObstacleAppearInterval;
                // 前回の障害物の群と同じ障害物の群を作れないため
                int index = -1;
                // The integer Range excludes its upper bound. The loop rerolls a repeat of the
                // previous index unless the list has just one entry.
                do {
                    index = UnityEngine.Random.Range(0, originalObstacleGroupList.Count);
                } while (beforeIndex == index && originalObstacleGroupList.Count > 1);
                // 1つ前の障害物の群の ID を保存
                beforeIndex = index;
                // 画面の上から障害物の群を作る
                GameObject obj =
                        Instantiate(originalObstacleGroupList[index], Camera.main.transform.position + Vector3.up * 2f + Vector3.forward * 10f,
                                Quaternion.identity) as GameObject;
                // 障害物の群に追加
                obstacleGroupList.Add(obj);
            }

		    // ドットが 0 個になったら、ゲームが終わった
            if (IsGameOver) {
                // キャンバス上のヘッダーバーに伝えためゲームが終わった
                headerBar.isGameOver = true;

                // キャンバス上でゲームオーバーパネルを表示します
                gameOverPanel.gameObject.SetActive (true);

                // 広告を表示する
                AdMobManager.instance.show();

                // スコアパネルに伝えためスコアが決定された
                gameOverPanel.UpdateScore (score);
            }
        }
	}
}
