/*
 * Fills two end-of-mission text panels. taskEndPanel2 gets the given mission and taskEndPanel1
 * gets the mission after it in TaskManager's list. Each shows an "n/100" counter and a tip in
 * Chinese or English, chosen by LocalizationManager. Awake must find the named children before
 * setMessage runs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TaskTipUi : MonoBehaviour
{
    private DOTweenAnimation taskTipAnimation;
    private GameObject taskEndPanel1;
    private GameObject taskEndPanel2;

    private Text task1Text;
    private Text task2Text;

    private Image task1Image;
    private Image task2Image;

    private Text task1TipText;
    private Text task2TipText;
    // Use this for initialization
    void Awake()
    {
        taskEndPanel1 = transform.Find("taskEndPanel1").gameObject;
        taskEndPanel2 = transform.Find("taskEndPanel2").gameObject;
        task1Text = taskEndPanel1.transform.Find("task1Text").GetComponent<Text>();
        task2Text = taskEndPanel2.transform.Find("task2Text").GetComponent<Text>();

        task1TipText = taskEndPanel1.transform.Find("task1TipText").GetComponent<Text>();
        task2TipText = taskEndPanel2.transform.Find("task2TipText").GetComponent<Text>();
    }

    private void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setMessage(TaskInfo taskInfo)
    {
        // Looks up the next mission by Id+1 as a list index, wrapping to the first after the last
        // entry as TaskManager does.
        TaskInfo nextTask = TaskManager.Instance.useTaskInfo.useTaskInfoList[(taskInfo.Id + 1) % TaskManager.Instance.useTaskInfo.useTaskInfoList.Count];
        // The denominator is fixed at 100. With Id 4 and ten missions, the current panel shows
        // 5/100 and the next panel, index 5, shows that mission's Id+1.
        task2Text.text = (taskInfo.Id + 1) + "/"
        + 100;
        task1Text.text = (nextTask.Id + 1) + "/" + 100;
        if (LocalizationManager.Instance.useLanguage == UseLanguage.Chinese)
        {
            task2TipText.text = taskInfo.ChinaTip;
            task1TipText.text = nextTask.ChinaTip;
        }
        else
        {
            task2TipText.text = taskInfo.EnglishTip;
            task1TipText.text = nextTask.EnglishTip;
        }
    }
}
