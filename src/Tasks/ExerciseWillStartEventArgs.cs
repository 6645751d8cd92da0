using System;

namespace MaskFit.Tasks
{
    /// <summary>
    /// エクササイズの開始時に渡される
    /// </summary>
    public class ExerciseWillStartEventArgs : System.EventArgs
    {
        /// <summary>
        /// 呼び出し順序
        /// 0行目から開始
        /// </summary>
        public int ExerciseIndex { get; set; }

        /// <summary>
        /// 手順書上の動作名
        /// </summary>
        public string ExerciseName { get; set; }

        /// <summary>
        /// 算定から除くかどうかを
        /// デフォルトのコンストラクタでは除かない
        /// </summary>
        public bool Exclude { get; set; }

        /// <summary>
        /// エクササイズ動作の終了開始前かどうか
        /// </summary>
        public bool IsFinishing { get; set; }
    }

    /// <summary>
    /// エクササイズの再計算されたときに渡される
    /// </summary>
    public class ExerciseDidRecalcEventArgs : System.EventArgs
    {
        /// <summary>
        /// 呼び出し順序
        /// 0行目から開始
        /// </summary>
        public int ExerciseIndex { get; set; }

        /// <summary>
        /// フィットファクタ
        /// 再生器が繋がっていないとき、繋がっていて但し算定する必要はないときはNaN
        /// </summary>
        public double FitFactor { get; set; }
    }

    /// <summary>
    /// エクササイズが中断された時に渡される
    /// </summary>
    public class ExerciseDidAbortEventArgs : System.EventArgs
    {
        /// <summary>
        /// 呼び出し順序
        /// 0行目から開始
        /// </summary>
        public int ExerciseIndex { get; set; }

        /// <summary>
        /// 0.01 な ambient 濃度
        /// </summary>
        public double AmbientConcentration { get; set; }
    }

    /// <summary>
    /// エクササイズの終了時に渡される
    /// </summary>
    public class ExerciseDidFinishEventArgs : System.EventArgs
    {
        /// <summary>
        /// 呼び出し順序
        /// 0行目から開始
        /// </summary>
        public int ExerciseIndex { get; set; }

        /// <summary>
        /// エクササイズが除外された場合は true
        /// </summary>
        public bool Exclude { get; set; }

        /// <summary>
        /// FitF測定の収率が悪かった場合または被検者が中断を要求した場合は true
        /// </summary>
        public bool ExercizeAborted { get; set; }
    }
}
