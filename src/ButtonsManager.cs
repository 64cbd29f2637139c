using UnityEngine;


using UnityEngine.UI;


/**
 * Класс создаёт кнопки выбора уровня, а также отвечает за их внешний вид после разблокироввия.
 * 
 * При нажатии на кнопу вызывается метод в классе LevelChanger, который изменяет уровень.
 **/
public class ButtonsManager : MonoBehaviour
{

    /**
     * Корневой холст. Необходимо для работы скрипта. Проставлен в Unity.
     **/
    public GameObject superCanvas;



    /**
     * Определяет где расположатся ряды кнопок по высоте. Устанавливается в Unity.
     **/
    public int yPosition;



    /**
     * Префан кнопки заблокированного уровня. Устанавливается в Unity.
     **/
    public GameObject lockedButtonPrefab;

    /**
     * Префанб кнопки разблокированного уровня. Устанавливается в Unity.
     **/
    public GameObject unlockedButtonPrefab;



    /**
     * Объект, в котором находится скрипт LevelChanger. Через него, нажатие на кнопу узнаёт куда надо активировать уровень.
     * Устанавливается в Unity.
     **/
    public GameObject levelManager;



    /**
     * Информация о всех кнопках, активных и неактивных. Состение кнопок зависит от отметок о разблокировке уровней в scripты LevelChanger.
     **/

    /**
     * Количество кнопок. Устанавливается в Unity.
     **/
    public int size = 8;
    /**
     * Определяет сколько кнопок отображены в ряду.
     * Устанавливается в Unity.
     **/
    public int inRow = 4;



    /**
     * Все кнопки.
     * **/
    GameObject[] buttons;



    LevelChanger levelChanger;


    // Use this for initialization
    void Start ()
    {
        // levelManager must carry a LevelChanger whose unlockedIds has at least size entries, or
        // the loop below throws.
        levelChanger = levelManager.GetComponent<LevelChanger>();

        // Определяем во сколько нам надо уменьшить каждую кнопку, знаем её кол-во в ряду.
        int fullWidth = (int)superCanvas.GetComponent<RectTransform>().rect.width;
        // Example for a canvas 800 wide: margin 40, widthPerButton (800-80)/4 = 180, button side
        // (int)(180*0.95) = 171. Integer division truncates.
        int margin = (int)(fullWidth * 0.05);
        int widthPerButton  = (fullWidth - margin * 2) / inRow;
        int width           = (int)(widthPerButton * 0.95);
        

        
        // Rows go downward as 0, -1, -2 and so on.
        int currentY = 0;
        int currentIndexInRow = 0;
        
        buttons = new GameObject[size];

        for (int matrixId = 0; matrixId < size; matrixId++)
        {
            // Создаём кнопку (заблокированную или разблокированную).

            GameObject currentButton;
            if (levelChanger.unlockedIds[matrixId])
            {
                currentButton = Instantiate(unlockedButtonPrefab, superCanvas.transform, false);
            }
            else
            {
                currentButton = Instantiate(lockedButtonPrefab, superCanvas.transform, false);
            }

            // Выравниваем кнопку по размерам и положению. Меняем текст на кнопке в зависимости от её порядка в списке кнопок.

            RectTransform currentButton_t = currentButton.GetComponent<RectTransform>();
            // x is the centre of the slot relative to the canvas centre. With 800 wide, the first
            // button sits at 40+0-400+90 = -270. Each row is widthPerButton lower than the one
            // before, starting at yPosition.
            currentButton_t.localPosition = new Vector2(margin + widthPerButton * currentIndexInRow - fullWidth / 2 + widthPerButton / 2, yPosition + widthPerButton * currentY);
            currentButton_t.sizeDelta = new Vector2(width, width);

            // The prefab needs a child named "Text" with a Text component. Labels are 1-based and
            // level ids are 0-based.
            currentButton.transform.Find("Text").GetComponent<Text>().text = (matrixId+1).ToString();


            // При нажатии на кнопку ивентом в OnClick-е вызывает онКликедБаттон

            var buttonRef = currentButton.GetComponent<Button>();
            // A per-iteration copy, so each listener captures its own id. The for-loop variable is
            // shared, so capturing it would give every button the final value.
            int levelId = matrixId;

            buttonRef.onClick.AddListener(() => onButtonClicked(levelId));

            // The first button gets UI selection, which gives keyboard navigation a starting
            // point.
            if (matrixId == 0)
            {
                buttonRef.Select();
            }

            buttons[matrixId] = currentButton;

            //  Предпоготавливаем координаты для следующих кнопок.

            currentIndexInRow++;
            // After inRow buttons, the next button starts a new row below.
            if (currentIndexInRow == inRow)
            {
                currentY--;
                currentIndexInRow = 0;
            }
        }
    }

    /// <summary>
    /// Rebuilds all buttons so that lock states follow the current unlockedIds. Destroy is deferred
    /// to the end of the frame.
    /// </summary>
    public void reset() {
        for (int matrixId = 0; matrixId < size; matrixId++)
        {
            Object.Destroy(buttons[matrixId]);
        }
        Start();
    }


    /**
     * Вызывается при нажатии на кнопку. В зависимости от нажатой кнопки, вызывает  перемещение игрока на спавн выбранного уровня.
     * **/ 

    void onButtonClicked(int id) {
        levelChanger.setLevel(id);
    }



    // Update is called once per frame
    void Update () {
		
	}
}
