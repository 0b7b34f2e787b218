/*
 * Forwards a chosen quiz option to QuizManager, calling Correct or Wrong according to the
 * isCorrect flag that SetAnswer sets.
 */
using UnityEngine;

public class Answer : MonoBehaviour
{
    public bool isCorrect = false;
    public QuizManager quizManager;

    public void Answers()
    {
        if(isCorrect)
        {
            Debug.Log("Correct Answer");
            quizManager.Correct();
        }
        else
        {
            Debug.Log("Inorrect Answer");
            quizManager.Wrong();
        }
    }
}
