/*
 * Drives the tutorial's on-screen guidance: it shows or hides top-bar buttons, locks tab buttons
 * and the gunner item list, and moves a pointing finger over the tutorial zombie or onto a chosen
 * UI element. Start finds its references by object name, so those objects must exist before any
 * other method runs. The TutorialManager on the same object supplies the zombie and its death
 * flag, which ends the finger loop.
 */
using UnityEngine;
using System.Collections;

public class TutorialUI : MonoBehaviour 
{
    //TopUI의 버튼 (광고 제거, 무브버튼 등)은 Tutorial에 필요없으니까 숨기기
    Transform topUI;


    TutorialManager tutoManagerCompo;
    public GameObject tutoFinger;
    TweenPosition fingerTweener;
    Transform tabButtonGroup;

    public Transform gunnerTabButton;
    public Transform gunnerUpgradeButton;
    

    // Use this for initialization
    void Start () 
    {
        //ui관련 인스턴스.
        tutoManagerCompo = GetComponent<TutorialManager>();

        // 인스턴스.
        tutoFinger = GameObject.Find("Sprite_tutorial_finger");
        // The finger object must carry a TweenPosition, which MoveTutoFinger drives.
        fingerTweener = tutoFinger.GetComponent<TweenPosition>();
        tabButtonGroup = GameObject.Find("TabButtonGroup").transform;
        topUI = GameObject.Find("TopUI").transform;
        gunnerTabButton = GameObject.Find("Sprite_CharacterTab").transform;
    }


    // TopUI의 특정 버튼을 활성화하는 기능.
    public void SetVisibleTopUI(bool visible)
    {
        for (int i = 0; i < topUI.childCount; i++)
        {
            // Children tagged for the other mode are left untouched, so in normal mode
            // training-only buttons keep their state, and the reverse.
            if (Singleton<StageController>.GetInstance.gameMode == en_mode.NormalMode)     // 일반 모드
            {
                if (!topUI.GetChild(i).CompareTag(en_mode.TraningMode.ToString()) )
                {
                    topUI.GetChild(i).gameObject.SetActive(visible);
                }
            }
            else    // 3일 모드
            {
                if (!topUI.GetChild(i).CompareTag(en_mode.NormalMode.ToString()) )
                {
                    topUI.GetChild(i).gameObject.SetActive(visible);
                }
            }
        }

        // 좀비를 죽이면 돈과 bloodevil미터가 활성화 되어있어야 하기 때문에 따로 껏다켜기.
        topUI.FindChild("Label_Gold").gameObject.SetActive(true);
        topUI.FindChild("SlashMeter").gameObject.SetActive(true);
    }


    // 손가락으로 좀비를 가리키는 기능.
    public IEnumerator MoveTutoFinger()
    {
        yield return new WaitForSeconds(2.0f);

        while (true)
        {
            //죽으면 코루틴 종료.
            if (tutoManagerCompo.isDeadTutorialZombie == true)
            {
                yield break;
            }

            // Converts the zombie's world position, raised by 0.1, to screen coordinates, then
            // applies the ConfigGame offset and scale used for the UI.
            Vector2 zombiePos = (Camera.main.WorldToScreenPoint(tutoManagerCompo.tutorialZombie.transform.position + (Vector3.up * 0.1f)) - ConfigGame.screenWidthOffset) * ConfigGame.heightOffset;
        
            //손가락 띄우기.
            tutoFinger.SetActive(true);
            fingerTweener.ResetToBeginning();
            // Vector2.left is (-1, 0), so the finger slides from 100 units right of the zombie to
            // 100 units left. It shows for 2 seconds and hides for 2 seconds per cycle.
            fingerTweener.from = zombiePos - (Vector2.left * 100.0f);
            fingerTweener.to = zombiePos + (Vector2.left * 100.0f);
            fingerTweener.PlayForward();
        
            yield return new WaitForSeconds(2.0f);

            //죽으면 코루틴 종료.
            if (tutoManagerCompo.isDeadTutorialZombie == true)
            {
                yield break;
            }

            //손가락 감추기.
            tutoFinger.SetActive(false);
            yield return new WaitForSeconds(2.0f);
        }
    }


    //Tabbutton 비활성화,활성화.
    public void SetClickableTabButton (bool clickable)
    {
        // The last two children are skipped. In each tab, child 0 holds the collider and child 1
        // is the object shown while the tab is clickable.
        for (int i = 0; i < tabButtonGroup.childCount - 2; i++)
        {
            tabButtonGroup.GetChild(i).GetChild(0).GetComponent<BoxCollider>().enabled = clickable;
            tabButtonGroup.GetChild(i).GetChild(1).gameObject.SetActive(clickable);
        }
        
    }

    
    public void SetClickableTabButtonIndex(int tab)
    {
        // Locks every tab first, then unlocks only the given index.
        SetClickableTabButton(false);
        
        tabButtonGroup.GetChild(tab).GetChild(0).GetComponent<BoxCollider>().enabled = true;
        tabButtonGroup.GetChild(tab).GetChild(1).gameObject.SetActive(true);
    }

    
    //권총사수의 아이템 아이콘들(tab은 Boltaction, 장전, 수류탄 들어있음를 비활성화.활성화하는 기능.
    public void SetClickableGunner(bool clickable)
    {
        //닫기버튼도 비활성화.
        if (GameObject.Find("CharacterTab") != null)
        {
            GameObject.Find("CharacterTab/Title/Sprite_close").GetComponent<BoxCollider>().enabled = clickable;
        }
        else
        {
            //Ui탭이 없다면 리턴.
            return;
        }
        
        Transform gunnerItems = GameObject.Find("CharacterTab/ScrollView/Grid_items").transform;
        
        for (int i = 0; i < gunnerItems.childCount; i++)
        {
            // Only item children that have a BoxCollider are changed.
            if (gunnerItems.GetChild(i).GetComponent<BoxCollider>() != null)
            {
                gunnerItems.GetChild(i).GetComponent<BoxCollider>().enabled = clickable;
            }
        }
    }

    //손가락으로 가리키는 기능.
    public void IndicateFinger(Transform fingerParent, Vector3 rotation)
    {
        // Hidden while it is reparented and moved onto the parent's first child. Its position
        // tween is turned off so MoveTutoFinger's motion no longer applies, and the scale tween
        // plays instead.
        tutoFinger.SetActive(false);
        tutoFinger.transform.parent = fingerParent;
        tutoFinger.transform.position = fingerParent.GetChild(0).position;
        tutoFinger.transform.localEulerAngles = rotation;
        tutoFinger.GetComponent<TweenPosition>().enabled = false;
        tutoFinger.SetActive(true);

        tutoFinger.GetComponent<TweenScale>().PlayForward();
    }
}
