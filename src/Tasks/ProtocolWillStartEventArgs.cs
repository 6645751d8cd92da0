using System;

namespace MaskFit.Tasks
{
    /// <summary>
    /// プロトコルの開始時に渡される情報
    /// </summary>
    public class ProtocolWillStartEventArgs : System.EventArgs
    {
        /// <summary>
        /// 呼び出し順序
        /// 0行目から開始
        /// </summary>
        public int ExerciseIndex { get; set; }
    }
}
