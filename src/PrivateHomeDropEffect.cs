/*
 * Plays the treasure drop animation for a list of treasure kinds. The constructor clones the given
 * sprite animator UI_PrivateHome.MAX_DROP times under the window and hides the template.
 * PlayAnimation is a coroutine: it hides all clones, then for each entry places a clone, plays the
 * clip for its kind and tweens it down onto its row. It then waits 0.2 s and plays a sound chosen
 * by the kind.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PrivateHomeDropEffect
{
    // The kinds of treasure, indexing the sprites below and the drop rows of privateHome_master:
    // the house search rolls the first four, the castle chests the last four.
    public enum TREASURE_TYPE
    {
        NORMAL = 0,
        CLOVER,
        CHANNEL,
        CHANCE,
        TREASURE5,
        TREASURE6,
        TREASURE7,
        TREASURE8,
    }

    //宝物たち
    List<tk2dSpriteAnimator> dropObjList;

    //アニメーションクリップ
    List<tk2dSpriteAnimationClip> animationClip;

    public PrivateHomeDropEffect(tk2dSpriteAnimator sprite, GameObject window)
    {
        dropObjList = new List<tk2dSpriteAnimator>();

        // Entry i of a drop list uses clone i, so a list can hold at most MAX_DROP entries.
        for (int i = 0; i < UI_PrivateHome.MAX_DROP; i++)
        {
            var dropObj = Object.Instantiate(sprite);

            dropObj.transform.parent = window.transform;
            //親に入れたため、親なしのほうを消す
            dropObj.gameObject.SetActive(false);

            dropObjList.Add(dropObj);
        }
            sprite.gameObject.SetActive(false);
    }

    public IEnumerator PlayAnimation(List<int> treasureList, float defY)
    {
        var wait = new WaitForSeconds(0.2f);

        ClearAllTreasure();

        // Clip names are indexed by TREASURE_TYPE value, so NORMAL (0) plays Treasure1 and
        // TREASURE8 (7) plays Treasure8.
        string[] spriteNames = new string[]
            {
                    "Treasure1",
		    "Treasure2",
		    "Treasure3",
		    "Treasure4",
		    "Treasure5",
		    "Treasure6",
		    "Treasure7",
		    "Treasure8"
            };

        for (int i = 0; i < treasureList.Count; i++)
        {
            float distance = 120.0f;

            // Items are 120 apart with up to 30 units of jitter: entry 0 lands near -250 and entry
            // 4 near 230.
            float baseX = -250.0f + (i * distance) + Random.Range(-30, 30);

            float baseY = defY;
            //二列目の設定
            if (i >= 5)
            {
                // Entries from index 5 on wrap to a second row; entry 5 comes back near x -250
                // with y 100 lower.
                baseX -= distance * 5;

                baseY -= 100f;
            }
            Vector3 dropPoint = dropObjList[i].transform.localPosition;

            dropPoint.x = baseX;
            // Starts 50 to 99 units above its rest height, and the tween below drops it to baseY.
            dropPoint.y = baseY + Random.Range(50, 100);

            dropObjList[i].transform.localPosition = dropPoint;

            dropObjList[i].Play(spriteNames[treasureList[i]]);
            dropObjList[i].gameObject.SetActive(true);

            iTween.MoveTo(dropObjList[i].gameObject, iTween.Hash(
                "y", baseY,
                "time", Random.Range(0.25f, 0.5f),
                "easetype", iTween.EaseType.easeInOutBack,
                "islocal", true
                ));
            // The sound for an item plays after this 0.2 s pause, once the item is already
            // falling.
            yield return wait;

            //サウンド
            if (treasureList[i] == (int)TREASURE_TYPE.CHANCE)
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.congratulations, false, 1f, 0.8f);
            }
            else if (treasureList[i] >= (int)TREASURE_TYPE.TREASURE8)
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.victory, false, 1f, 0.8f);
            }
            else
            {
                SoundManager.main.Play(SoundManager.SOUND_TYPE.treasureOpen1, false, 1f, 0.8f);
            }
        }
    }

    /// <summary>
    /// 宝物クリア
    /// </summary>
    private void ClearAllTreasure()
    {
        for (int i = 0; i < dropObjList.Count; i++)
        {
            dropObjList[i].gameObject.SetActive(false);
        }
    }
}
