/*
 * Runs a multiple-choice exam in which questions are drawn at random from the QnA list, shown on
 * the option buttons and removed once answered, so each question is asked once. When the list runs
 * out, GameOver compares the score with the starting question count. A pass marks the current
 * Classroom subject done, and a fail clears every subject flag and raises all five retry counters,
 * with a counter that reaches 4 showing the restart panel. Classroom is looked up in Awake so that
 * it is set before Start can end the exam.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// One question: CorrectAnswer is 1-based and is matched against the option index plus one, and
/// Answers needs at least as many entries as there are option buttons.
/// </summary>
[System.Serializable]
public class QnA
{
    public string Question;
    public string[] Answers;
    public int CorrectAnswer;
}


public class QuizManager : MonoBehaviour
{
    public List<QnA> QnA;
    public GameObject[] options;
    public int currentQuestion;

    public GameObject QuizPanel;
    public GameObject GoPanel;

    public Text QuestionTxt;
    public Text ScoreTxt;
    public Text ResultTxt;

    float totalQuestions;
    public float score;

    public GameObject player;
    public GameObject mainUI;
    public GameObject exam;

    public float grade;

    public GameObject ClassRoom;

    public GameObject restartGame;
    bool isRestartGame = true;

    public GameObject endCredits;
    bool isEndCredits = true;

    // Start is called before the first frame update
    void Start()
    {
        // Captured before any question is removed, because the list shrinks as the exam goes on.
        // With an empty list, GenerateQuestion ends the exam at once and 0/0 makes grade NaN,
        // which fails the >= test.
        totalQuestions = QnA.Count;
        GoPanel.SetActive(false);
        GenerateQuestion();
    }

    private void Awake()
    {
        ClassRoom = GameObject.Find("Classroom");
    }

    // Update is called once per frame
    void Update()
    {
        // Backspace leaves the exam at any time, restoring the player and the main UI and
        // relocking the cursor.
        if (Input.GetKeyDown(KeyCode.Backspace))
        {

            player.SetActive(true);
            exam.SetActive(false);
            mainUI.SetActive(true);
            Cursor.lockState = CursorLockMode.Locked;
        }


    }

    public void Retry()
    {
        // Restores time before reloading, because the restart branch in GameOver can leave
        // timeScale at 0.
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainGame");
    }
    public void GameOver()
    {
        QuizPanel.SetActive(false);
        GoPanel.SetActive(true);
        ScoreTxt.text = score.ToString() + "/" + totalQuestions.ToString();
        grade = (score / totalQuestions);

        // Example: 5 of 10 gives 0.5 and passes, while 4 of 10 gives 0.4 and fails.
        if(grade >= 0.49f)
        {
            ResultTxt.text = "You have " + (grade*100).ToString() + "% and you have passed the test";
            if (ClassRoom.GetComponent<Classroom>().currentSubject == 1 && ClassRoom.GetComponent<Classroom>().isProgDone == false)
            {
                ClassRoom.GetComponent<Classroom>().isProgDone = true;
            }

            if (ClassRoom.GetComponent<Classroom>().currentSubject == 2 && ClassRoom.GetComponent<Classroom>().isBPDone == false)
            {
                ClassRoom.GetComponent<Classroom>().isBPDone = true;
            }

            if (ClassRoom.GetComponent<Classroom>().currentSubject == 3 && ClassRoom.GetComponent<Classroom>().isENGDone == false)
            {
                ClassRoom.GetComponent<Classroom>().isENGDone = true;
            }

            if (ClassRoom.GetComponent<Classroom>().currentSubject == 4 && ClassRoom.GetComponent<Classroom>().isPIDone == false)
            {
                ClassRoom.GetComponent<Classroom>().isPIDone = true;
            }

            if (ClassRoom.GetComponent<Classroom>().currentSubject == 5 && ClassRoom.GetComponent<Classroom>().isCNDone == false)
            {
                ClassRoom.GetComponent<Classroom>().isCNDone = true;

                // Passing the fifth subject shows the end credits, at most once per QuizManager.
                if (isEndCredits == true)
                {
                    endCredits.SetActive(true);
                    isEndCredits = false;
                }
               
            }
        }
        else
        {
            ResultTxt.text = "You have " + (grade * 100).ToString() + "% and you have failed to pass the test";
            ClassRoom.GetComponent<Classroom>().isProgDone = false;
            ClassRoom.GetComponent<Classroom>().isBPDone = false;
            ClassRoom.GetComponent<Classroom>().isENGDone = false;
            ClassRoom.GetComponent<Classroom>().isPIDone = false;
            ClassRoom.GetComponent<Classroom>().isCNDone = false;


            ClassRoom.GetComponent<Classroom>().ProgNum += 1;
            ClassRoom.GetComponent<Classroom>().BPNum += 1;
            ClassRoom.GetComponent<Classroom>().ENGNum += 1;
            ClassRoom.GetComponent<Classroom>().PINum += 1;
            ClassRoom.GetComponent<Classroom>().CNNum += 1;

            // isRestartGame lets only the first counter found at 4 or more show the panel, once
            // per QuizManager. Only this ProgNum block also pauses time and hides the exam and
            // main UI, and it leaves the player active.
            if (ClassRoom.GetComponent<Classroom>().ProgNum >= 4 && isRestartGame == true)
            {
                restartGame.SetActive(true);
                player.SetActive(false);
                isRestartGame = false;
                player.SetActive(true);
                exam.SetActive(false);
                mainUI.SetActive(false);
                Time.timeScale = 0;
            }

			if (ClassRoom.GetComponent<Classroom>().BPNum >= 4 && isRestartGame == true)
			{
				restartGame.SetActive(true);
				isRestartGame = false;

			}

			if (ClassRoom.GetComponent<Classroom>().ENGNum >= 4 && isRestartGame == true)
			{
				restartGame.SetActive(true);
				isRestartGame = false;

			}

			if (ClassRoom.GetComponent<Classroom>().PINum >= 4 && isRestartGame == true)
			{
				restartGame.SetActive(true);
				isRestartGame = false;

			}

			if (ClassRoom.GetComponent<Classroom>().CNNum >= 4 && isRestartGame == true)
			{
				restartGame.SetActive(true);
				isRestartGame = false;

			}
		}

        
    }

    public void Correct()
    {
        score += 1;
        // currentQuestion still points at the question on screen here, because GenerateQuestion
        // replaces it only afterwards.
        QnA.RemoveAt(currentQuestion);
        GenerateQuestion();
    }
    public void Wrong()
    {
        QnA.RemoveAt(currentQuestion);
        GenerateQuestion();
    }

    void SetAnswer()
    {
        for(int i = 0; i < options.Length; i++)
        {
            options[i].GetComponent<Answer>().isCorrect = false;
            // Uses the Text on the button's first child as its label; isCorrect is reset first so
            // that a flag from the previous question does not linger.
            options[i].transform.GetChild(0).GetComponent<Text>().text = QnA[currentQuestion].Answers[i];

            if(QnA[currentQuestion].CorrectAnswer == i + 1)
            {
                options[i].GetComponent<Answer>().isCorrect = true;
            }
        }
    }

    void GenerateQuestion()
    {
        if (QnA.Count > 0)
        {
            currentQuestion = Random.Range(0, QnA.Count);

            QuestionTxt.text = QnA[currentQuestion].Question;
            SetAnswer();
        }
        else
        {
            Debug.Log("Out of Questions");
            GameOver();
        }
        

    }
}
