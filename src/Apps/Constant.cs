using UnityEngine;
/// <summary>
/// PlayerPref のキーを管理するスクリプト
/// </summary>
public class PlayerPrefKey
{
    /// <summary>
    /// 全シーン通しての合計スコア
    /// </summary>
    public static string TotalScore = "TotalScore";
    /// <summary>
    /// エンドレスモードのベストスコア
    /// </summary>
    public static string EndlessBestScore = "EndlessBestScore";
    /// <summary>
    /// エンドレスモードの現在のスコア。
    /// </summary>
    public static string EndlessCurrentScore = "EndlessCurrentScore";
    /// <summary>
    /// チャレンジモードのベストスコア
    /// </summary>
    public static string ChallengeBestScore = "ChallengeBestScore";
}
namespace Apps {
    /// <summary>
    /// シーンの名前を管理するクラス
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// タイトルシーンの名前。
        /// </summary>
        public static string Title  = "Title";
        /// <summary>
        /// チャレンジモードシーンの名前。
        /// </summary>
        public static string Challenge = "Challenge";
        /// <summary>
        /// のんびりモードシーンの名前。
        /// </summary>
        public static string Endless = "Endless";
    }
}
namespace Apps {
    /// <summary>
    /// タグ管理
    /// </summary>
    public class Tag
    {
        /// <summary>
        /// プレイヤーのタグ。
        /// </summary>
        public static string Player = "Player";

        /// <summary>
        /// ドットのタグ。
        /// </summary>
        public static string Dot = "Dot";

    }
}
