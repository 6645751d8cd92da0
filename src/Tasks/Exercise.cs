/*
 * Turns an exercise name into the text shown for it in the current UI language. The constants are
 * the recognised English exercise names, and the private dictionary, built on first access, maps
 * each one to a resource key. DisplayNameForExercise looks that key up in the application's
 * resources and falls back in steps when no match exists.
 */
using System;
using System.Resources;
using System.Collections.Generic;

namespace MaskFit.Tasks
{
    public class Exercise
    {
        public const String NORMAL_BREATHING = "NORMAL BREATHING";
        public const String DEEP_BREATHING = "DEEP BREATHING";
        public const String HEAD_SIDE_TO_SIDE = "HEAD SIDE TO SIDE";
        public const String HEAD_UP_AND_DOWN = "HEAD UP AND DOWN";
        public const String TALK_OUT_LOUD = "TALK OUT LOUD";
        public const String BENDING_OVER = "BENDING OVER";
        public const String TURN_HEAD_SIDE_TO_SIDE = "TURN HEAD SIDE TO SIDE";
        public const String NOD_HEAD_UP_AND_DOWN = "NOD HEAD UP AND DOWN";
        public const String TALKING = "TALKING";
        public const String GRIMACE = "GRIMACE";
        public const String JOGGING_IN_PLACE = "JOGGING IN PLACE";
        public const String JOG_IN_PLACE = "JOG IN PLACE";
        public const String STEPPING = "STEPPING";
        public const String GRIMACE_NORMAL_REATHING = "GRIMACE AND NORMAL BREATHING";
        public const String VIGOROUS_HEAD_SHAKE = "VIGOROUS HEAD SHAKE";

        private static Dictionary<String, String> _exerciseKeyDictionary;

        /// <summary>
        /// The dictionary is filled on first read with one entry per constant above, and later
        /// reads return the same instance.
        /// </summary>
        private static Dictionary<String, String> ExerciseKeyDictionary
        {
            get
            {
                if (_exerciseKeyDictionary == null)
                {
                    _exerciseKeyDictionary = new Dictionary<string, string>();
                    _exerciseKeyDictionary.Add(NORMAL_BREATHING, "EXER_NORMAL_BREATHING");
                    _exerciseKeyDictionary.Add(DEEP_BREATHING, "EXER_DEEP_BREATHING");
                    _exerciseKeyDictionary.Add(HEAD_SIDE_TO_SIDE, "EXER_HEAD_SIDE_TO_SIDE");
                    _exerciseKeyDictionary.Add(HEAD_UP_AND_DOWN, "EXER_HEAD_UP_AND_DOWN");
                    _exerciseKeyDictionary.Add(TALK_OUT_LOUD, "EXER_TALK_OUT_LOUD");
                    _exerciseKeyDictionary.Add(BENDING_OVER, "EXER_BENDING_OVER");
                    _exerciseKeyDictionary.Add(TURN_HEAD_SIDE_TO_SIDE, "EXER_TURN_HEAD_SIDE_TO_SIDE");
                    _exerciseKeyDictionary.Add(NOD_HEAD_UP_AND_DOWN, "EXER_NOD_HEAD_UP_AND_DOWN");
                    _exerciseKeyDictionary.Add(TALKING, "EXER_TALKING");
                    _exerciseKeyDictionary.Add(GRIMACE, "EXER_GRIMACE");
                    _exerciseKeyDictionary.Add(JOGGING_IN_PLACE, "EXER_JOGGING_IN_PLACE");
                    _exerciseKeyDictionary.Add(JOG_IN_PLACE, "EXER_JOG_IN_PLACE");
                    _exerciseKeyDictionary.Add(STEPPING, "EXER_STEPPING");
                    _exerciseKeyDictionary.Add(GRIMACE_NORMAL_REATHING, "EXER_GRIMACE_NORMAL_REATHING");
                    _exerciseKeyDictionary.Add(VIGOROUS_HEAD_SHAKE, "EXER_VIGOROUS_HEAD_SHAKE");
                }
                return _exerciseKeyDictionary;
            }
        }

        /// <summary>
        /// For example, GRIMACE maps to EXER_GRIMACE and returns that resource's text. A name not
        /// in the dictionary is used as the resource key itself. Matching is case-sensitive, so
        /// "Grimace" skips the dictionary, and a null name throws from ContainsKey.
        /// </summary>
        public static string DisplayNameForExercise(String exerciseName)
        {
            if (ExerciseKeyDictionary.ContainsKey(exerciseName))
            {
                exerciseName = ExerciseKeyDictionary[exerciseName];
            }
            ResourceManager rm = Properties.Resources.ResourceManager;
            // GetString returns null for a missing resource, and ?? then returns the string used
            // for the lookup. A mapped name with no resource therefore yields its key, such as
            // EXER_GRIMACE, not the input.
            return rm.GetString(exerciseName) ?? exerciseName;
        }
    }
}
