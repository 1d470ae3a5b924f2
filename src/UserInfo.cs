/*
 * Refreshes every StatsItem in every CharacterInfoStats against that entry's gunner by calling
 * StatsItem.UpdateInfo on each, in order.
 */
using UnityEngine;

public class UserInfo : Singleton<UserInfo> 
{
    Player _player;
    public CharacterInfoStats[] characterInfo;

    void OnEnable()
    {
        _player = Player.GetInstance;
    }

    public void UpdateCharacterInfo()
    {
        for (int i = 0; i < characterInfo.Length; i++)
        {
            for (int j = 0; j < characterInfo[i].statsItem.Length; j++)
            {
                characterInfo[i].statsItem[j].UpdateInfo(characterInfo[i]._gunnerCompo);
            }
        }
    }
}
