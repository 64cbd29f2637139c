using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * Обрабатывает поступающие данные об управлении. Делает на основе них стэк, который пользуется MoveSnake. 
 * **/
public class InputStacking : MonoBehaviour
{
    public enum Direction
    {
        UP, DOWN, LEFT, RIGHT, NONE
    }

    /// <summary>
    /// Used as a FIFO: the oldest turn is read first and the oldest is dropped when trimming.
    /// </summary>
    public Queue<Direction> inputStack = new Queue<Direction>();

    /**
     * Сколько нужно прокрутить экрана прежде чем задавать направление.
     * **/
    static float MIN_DELTA = 4;


    Vector2 fingerStart;
    Vector2 fingerEnd;

    private bool alreadyPanned;

    [SerializeField]
    public MoveSnake moveSnake;

    // Use this for initialization
    void Start()
    {
        inputStack = new Queue<Direction>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only the first touch is handled because of the break at the end of the loop.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                fingerStart = touch.position;
                fingerEnd = touch.position;
            }

            if (touch.phase == TouchPhase.Moved)
            {
                fingerEnd = touch.position;

                // Start minus end, so a positive x means the finger moved left and a positive y
                // means it moved down.
                float x = fingerStart.x - fingerEnd.x;
                float y = fingerStart.y - fingerEnd.y;

                // One direction per touch until the finger lifts. This return also skips the
                // keyboard and trimming steps for the frame.
                if (alreadyPanned)
                {
                    return;
                }
            
                // Определяем куда сдвинул палец игрок и если сдвиг был достаточно большим то добавляем направление в стэк.

                if (Mathf.Abs(x) > Mathf.Abs(y))
                {
                    // The x > 0 check is implied by x > MIN_DELTA.
                    if (x > 0 && x > MIN_DELTA)
                    {
                        inputStack.Enqueue(Direction.LEFT);
                        alreadyPanned = true;
                    } else if(x < -MIN_DELTA) {
                        inputStack.Enqueue(Direction.RIGHT);
                        alreadyPanned = true;
                    }
                }
                else
                {
                    if (y > 0 && y > MIN_DELTA) {
                        inputStack.Enqueue(Direction.DOWN);
                        alreadyPanned = true;
                    } else  if (y < -MIN_DELTA) {
                        inputStack.Enqueue(Direction.UP);
                        alreadyPanned = true;
                    }
                }
            }


            if (touch.phase == TouchPhase.Ended)
            {
                fingerStart = new Vector2(0, 0);
                fingerEnd = new Vector2(0, 0);

                alreadyPanned = false;    
            }

            break; // Для мультитача используем только первый палец.
        }

        // Добавляем направления в стэк быстрого ввода поворотов с паршивой клавиатуры.

        if (Input.GetKeyDown("up"))
        {
            // Only one arrow key per frame is taken, in the order up, down, left, right.
            inputStack.Enqueue(Direction.UP);
        } else if (Input.GetKeyDown("down"))
        {
            inputStack.Enqueue(Direction.DOWN);
        } else if (Input.GetKeyDown("left"))
        {
            inputStack.Enqueue(Direction.LEFT);
        } else if (Input.GetKeyDown("right"))
        {
            inputStack.Enqueue(Direction.RIGHT);
        }

        // Если в стэке более 2х направлений, удаляем старое. 

        if (inputStack.Count > 2)
        {
            // Drops the oldest entry once the count passes 2. Only one entry is removed per frame.
            inputStack.Dequeue();
        }

    }

}
