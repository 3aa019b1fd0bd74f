/*
 * Keeps one persistent clock object that reads the Dialogue System's Lua variable Minutes every
 * frame, shows it as HH:MM and sets an animator trigger when the hour enters a new time-of-day
 * band. The first instance survives scene loads, and later duplicates destroy themselves.
 */
using TMPro;
using UnityEngine;
using PixelCrushers.DialogueSystem;

public class Controller : MonoBehaviour
{
    public static Controller Instance;
    public int minutosTotales;
    public int diaActual;
    public int horas;
    private int minutos;
    [SerializeField] private TextMeshProUGUI Hourstmp;
    [SerializeField] private Animator animator;
    string timeTrigger;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        Application.targetFrameRate = 30;
        diaActual = 1;
    }

    // Update is called once per frame
    void Update()
    {

        //Actualizacion de variables

        UpdateText();

        // Bands are checked from the latest down: 21 and up, 18 to 20, 13 to 17, and 7 to 12.
        // Before 7 no new trigger is chosen, so the last one set stays current.
        if (horas >= 21)
        {
            SetTimeTrigger("evening2night");
        }
        else if (horas >= 18)
        {
            SetTimeTrigger("afternoon2evening");
        }
        else if (horas >= 13)
        {
            SetTimeTrigger("morning2afternoon");
        }
        else if (horas >= 7)
        {
            SetTimeTrigger("night2morning");
        }

    }

    // A trigger stays set until a transition uses it, so each is set once, when its band begins.
    private void SetTimeTrigger(string trigger)
    {
        if (trigger != timeTrigger)
        {
            timeTrigger = trigger;
            animator.SetTrigger(trigger);
        }
    }

    private void UpdateText()
    {
        minutosTotales = DialogueLua.GetVariable("Minutes").AsInt;

        // For example, 785 total minutes gives horas 13 and minutos 5, which is shown as 13:05.
        horas = minutosTotales / 60; // Divide hours
        minutos = minutosTotales % 60; // Divide minutes

        string formattedTime = string.Format("{0:D2}:{1:D2}", horas, minutos);

        Hourstmp.text = formattedTime;


    }
}
