/*
 * Applies a big bomb's blast to everything inside this trigger. While bigBomb.isExplode is true,
 * each collider staying inside is handled once and marked by adding CheckColliderMark. A Box gets
 * a stone explosion, and a CoinControl object is turned into a falling physics body.
 */
using UnityEngine;

public class CheckBoxBigBomb : MonoBehaviour
{
    [Header("大爆炸触发石块")]
    public BoxBigBomb bigBomb;

    BoxCollider curCollider;
    CheckColliderMark colliderCheekMark;
    Box box;
    CoinControl coin;
    Rigidbody coinRigibody;
    FanRotate1 fanRoate_1;
    FanRotate2 fanRoate_2;
    FanRotate3 fanRoate_3;
    void OnTriggerStay(Collider other)
    {
        if (bigBomb.isExplode)
        {
            colliderCheekMark = other.GetComponent<CheckColliderMark>();
            // The mark makes later stay callbacks skip this object.
            if (!colliderCheekMark)
            {
                other.gameObject.AddComponent<CheckColliderMark>();
                box = other.GetComponent<Box>();
                coin = other.GetComponent<CoinControl>();
                if (box)
                {
                    box.OnExplode(ExplodeType.stoneExplode);
                }
                if (coin)
                {
                    coinRigibody = coin.GetComponent<Rigidbody>();
                    curCollider = coin.gameObject.GetComponent<BoxCollider>();
                    coinRigibody.isKinematic = false;
                    coinRigibody.useGravity = true;

                    // Assigning constraints replaces any earlier ones, so only the Z position is
                    // frozen and rotation is left free.
                    coinRigibody.constraints = RigidbodyConstraints.FreezePositionZ;
                    // Only the first fan rotate script found, checked in the order 1, 2, 3, is
                    // disabled.
                    fanRoate_1 = coin.GetComponent<FanRotate1>();
                    if (fanRoate_1)
                    {
                        fanRoate_1.enabled = false;
                    }
                    else
                    {
                        fanRoate_2 = coin.GetComponent<FanRotate2>();
                        if (fanRoate_2)
                        {
                            fanRoate_2.enabled = false;
                        }
                        else
                        {
                            fanRoate_3 = coin.GetComponent<FanRotate3>();
                            if (fanRoate_3)
                            {
                                fanRoate_3.enabled = false;
                            }
                        }
                    }
                    // A second, solid BoxCollider copies the center and size of the existing one
                    // so the falling coin collides. curCollider is read before this add, so it is
                    // the coin's existing collider, and the coin must have one.
                    BoxCollider solidCollider = coin.gameObject.AddComponent<BoxCollider>();
                    solidCollider.isTrigger = false;
                    solidCollider.center = curCollider.center;
                    solidCollider.size = curCollider.size;
                }

            }
        }
    }
}
