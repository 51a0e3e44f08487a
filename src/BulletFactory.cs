/*
 * Creates bullet and secondary-effect objects from prefabs, attaching metadata looked up by id in
 * a dictionary parsed from Constant.bullets. Both getters parse the data again before the lookup,
 * so they do not rely on Start having run. An unknown id throws from the Dictionary indexer.
 */
using UnityEngine;
using System.Collections.Generic;
using DTO;
using com.ootii.Messages;

public class BulletFactory : MonoBehaviour
{

    public PlayerBullet playerBullet;
    public SecondryEmo secondryEmo;
    public AnimationClip[] mAnimationsList;

    /// <summary>
    /// Bullet metadata keyed by meta id.
    /// </summary>
    private Dictionary<int, BulletMetaInfo> bulletInfoList;

    // Use this for initialization
    void Start()
    {
        bulletInfoList = Constant.parseJsonToBulletsData(Constant.bullets);
    }

    public PlayerBullet getBullet(int bulletMetaId, bool isEnemy)
    {
        bulletInfoList = Constant.parseJsonToBulletsData(Constant.bullets);
        PlayerBullet mBullet = (PlayerBullet)Instantiate(playerBullet, new Vector3(0, 0, 0), new Quaternion(0, 0, 0, 0));
        mBullet.MetaInfo = bulletInfoList[bulletMetaId];
        // Marks whether the bullet belongs to an enemy.
        mBullet.IsEnemyBullet = isEnemy;

        return mBullet;
    }

    public SecondryEmo getSecondryEmo(int bulletMetaId)
    {
        bulletInfoList = Constant.parseJsonToBulletsData(Constant.bullets);
        SecondryEmo mEmo = (SecondryEmo)Instantiate(secondryEmo, new Vector3(0, 0, 0), new Quaternion(0, 0, 0, 0));
        mEmo.MetaInfo = bulletInfoList[bulletMetaId];
        // MetaInfo.id is used as an index into mAnimationsList, so the list order must follow the
        // ids; the clip is added under the name Default.
        mEmo.animation.AddClip(mAnimationsList[mEmo.MetaInfo.id], "Default");
        return mEmo;
    }
}
