/*
 * Moves a stun star in a small zigzag above its parent. FirstSetting puts the star 50 units up and
 * restarts the loop. Each frame the loop shifts the star along one of four diagonals and moves to
 * the next diagonal every 0.1 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class StanStartAnime : MonoBehaviour
{

    private int moveScene;
    private float timer;

    // Use this for initialization
    public void FirstSetting()
    {
        moveScene = 0;
        timer = 0;

        transform.localPosition = new Vector3(0, 50, 0);


        // Stopping first means repeated calls never run two loops at once.
        StopAllCoroutines();
        StartCoroutine(StanStarMove());
    }

    private IEnumerator StanStarMove()
    {

        while (true)
        {
            yield return null;
            Vector3 point = transform.localPosition;

            switch (moveScene)
            {
                case 0://右上
                    // Each phase moves 260 units per second sideways and 65 up or down, about 26
                    // by 6.5 over 0.1 seconds; the four phases cancel, so the star returns near
                    // its start.
                    point.x += Time.deltaTime * 65 * 4;
                    point.y += Time.deltaTime * 65;
                    break;

                case 1://左上
                    point.x -= Time.deltaTime * 65 * 4;
                    point.y += Time.deltaTime * 65;
                    break;

                case 2://左下
                    point.x -= Time.deltaTime * 65 * 4;
                    point.y -= Time.deltaTime * 65;
                    break;

                case 3://右下
                    point.x += Time.deltaTime * 65 * 4;
                    point.y -= Time.deltaTime * 65;
                    break;

            }

            transform.localPosition = point;

            // Time past 0.1 is dropped when the phase changes, so at low frame rates each phase
            // lasts a little over 0.1 seconds.
            timer += Time.deltaTime;
            if (timer >= 0.1f)
            {
                timer = 0;
                moveScene++;
                if (moveScene >= 4) { moveScene = 0; }
            }



        }

    }
}
