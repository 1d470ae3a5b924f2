using UnityEngine;

[System.Serializable ]
public class TutorialData
{
    public bool isScratchCard;      // 무기 스크레치.
    
    public bool isDNA;              // 좀비 가루 부분 미터까지
    


    // 튜토리얼 정보 갱신
    public void UpdateData ()
    {
        isScratchCard = Singleton<TutorialManager>.GetInstance.isScratchCard;
        isDNA = Singleton<TutorialManager>.GetInstance.isDNA;
        
    }
}
