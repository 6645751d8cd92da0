using System;

namespace MaskFit.Tasks
{
    /// <summary>
    /// プロトコルの終了時に渡される
    /// </summary>
    public class ProtocolDidFinishEventArgs : System.EventArgs
    {
        /// <summary>
        /// 呼び出し順序
        /// 0行目から開始
        /// </summary>
        public int ExerciseIndex { get; set; }

        /// <summary>
        /// プロトコルの中断が要求されたかどうかを返す
        /// </summary>
        public bool ExercizeAborted { get; set; }
    }
}
