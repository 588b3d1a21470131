/*
 * Lays a set of boxes out from the first one and, the first time an object named Player enters its
 * trigger, tweens them with DOTween into a new arrangement. Awake measures one box step, stacks
 * the other boxes in the boxArrayType direction and builds the ease curve, so it must run before
 * any move. Box i moves i steps along one axis, so box 0 stays put: straight layouts fan into a
 * diagonal, and diagonal layouts can mirror or, with IsMiddle, straighten onto a line through box
 * 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

// 移动箱子
public class MoveBOX : MonoBehaviour
{
	/// <summary>
	/// Points at whichever MoveBOX ran Awake last.
	/// </summary>
	public static MoveBOX instance = null;

	[Header("移动箱子")]
	public Transform[] boxChilds;

	[Header("箱子排序方式")]
	public BoxArray boxArrayType;

	[Header("移动方式")]
	public MoveType moveType;

	[Header("移动时间")]
	public float moveTime = 2.0f;

	[Header("是否循环")]
	public bool IsLoop;

	[Header("停滞时间(仅对循环物体有效)")]
	public float stagnationTime;

	[Header("是否移动一半(仅对斜向初始有效)")]
	public bool IsMiddle;

	/// <summary>
	/// Set on the first Player entry and never cleared in this class, so each instance moves only
	/// once.
	/// </summary>
	public bool IsMoving;

	//移动箱子大小
	private Vector3 boxSize;

	/// <summary>
	/// Ease curve built by SetStagnationTime; every tween uses it, so it must exist before MoveBox
	/// runs.
	/// </summary>
	AnimationCurve cure;

	//箱子初始位置
	private Vector3 firstBoxPosition;


	#region 生命周期

	void Awake()
	{
		instance = this;
		IsMoving = false;
		// Collider bounds are in world space; doubling and dividing by this object's x scale makes
		// boxSize/2 one box width in local units, so a bounds width of 1 under scale 0.5 gives a
		// step of 2.
		boxSize = boxChilds[0].GetComponent<Collider>().bounds.size * 2 / transform.localScale.x;
		// Captured before SetBoxPosition, which leaves box 0 alone, so it is both the layout
		// anchor and the base for tween targets.
		firstBoxPosition = boxChilds[0].localPosition;
		SetBoxPosition();
		SetStagnationTime();
	}

	void OnEnable()
	{

	}

	#endregion

	#region 箱子移动方法

	void MoveBox()
	{
		WDebug.WLog("调用移动方法");
		int moveDirection = 0;
		switch (boxArrayType)
		{
			case BoxArray.正上:  //Y轴
				// For straight layouts box i moves i steps across the layout axis: 正上 stacks boxes
				// upward at one x, then 正向 shifts box 2 two steps right, fanning the column into a
				// diagonal.
				moveDirection = moveType == MoveType.正向 ? 1 : -1;
				for (int i = 0; i < boxChilds.Length; i++)
				{
					// IsLoop gives an endless Restart loop, so each cycle snaps the box back to
					// its start before moving again.
					boxChilds[i].DOLocalMoveX((firstBoxPosition.x + moveDirection * i * boxSize.x / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
				break;
			case BoxArray.正下:  //Y轴
				moveDirection = moveType == MoveType.正向 ? -1 : 1;
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveX((firstBoxPosition.x + moveDirection * i * boxSize.x / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
				break;
			case BoxArray.正右:  //X轴
				moveDirection = moveType == MoveType.正向 ? -1 : 1;
				for (int i = 0; i < boxChilds.Length; i++)
				{
					// 正右 and 正左 lay boxes out along x and move them on y instead, stepping by
					// boxSize.y.
					boxChilds[i].DOLocalMoveY((firstBoxPosition.y + moveDirection * i * boxSize.y / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
				break;
			case BoxArray.正左:  //X轴
				moveDirection = moveType == MoveType.正向 ? 1 : -1;
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveY((firstBoxPosition.y + moveDirection * i * boxSize.y / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
				break;
			case BoxArray.左上:
				// moveDirection is still 0 here; each diagonal method recomputes it from moveType.
				MoveZuoShang(moveDirection);
				break;
			case BoxArray.左下:
				MoveZuoXia(moveDirection);
				break;
			case BoxArray.右上:
				MoveYouShang(moveDirection);
				break;
			case BoxArray.右下:
				MoveYouXia(moveDirection);
				break;
		}
	}

	//设置箱子初始位置(根据移动方向)
	void SetBoxPosition()
	{
		// Places boxes 1 to n-1 at i steps from box 0 in the chosen direction and sets z to 0;
		// every case steps by boxSize.x / 2, the vertical and diagonal ones included.
		switch (boxArrayType)
		{
			case BoxArray.正上:    //Y轴
				for (int i = 1; i < boxChilds.Length; i++)
				{
					boxChilds[i].localPosition = new Vector3(firstBoxPosition.x, firstBoxPosition.y + i * boxSize.x / 2, 0);
				}
				break;
			case BoxArray.正下:
				for (int i = 1; i < boxChilds.Length; i++)
				{
					boxChilds[i].localPosition = new Vector3(firstBoxPosition.x, firstBoxPosition.y - i * boxSize.x / 2, 0);
				}
				break;
			case BoxArray.正左:
				for (int i = 1; i < boxChilds.Length; i++)
				{
					boxChilds[i].localPosition = new Vector3(firstBoxPosition.x - i * boxSize.x / 2, firstBoxPosition.y, 0);
				}
				break;
			case BoxArray.正右:    //X轴
				for (int i = 1; i < boxChilds.Length; i++)
				{
					boxChilds[i].localPosition = new Vector3(firstBoxPosition.x + i * boxSize.x / 2, firstBoxPosition.y, 0);
				}
				break;
			case BoxArray.左上:
				for (int i = 1; i < boxChilds.Length; i++)
				{
					boxChilds[i].localPosition = new Vector3(firstBoxPosition.x - i * boxSize.x / 2, firstBoxPosition.y + i * boxSize.x / 2, 0);
				}
				break;
			case BoxArray.左下:
				for (int i = 1; i < boxChilds.Length; i++)
				{
					boxChilds[i].localPosition = new Vector3(firstBoxPosition.x - i * boxSize.x / 2, firstBoxPosition.y - i * boxSize.x / 2, 0);
				}
				break;
			case BoxArray.右上:
				for (int i = 1; i < boxChilds.Length; i++)
				{
					boxChilds[i].localPosition = new Vector3(firstBoxPosition.x + i * boxSize.x / 2, firstBoxPosition.y + i * boxSize.x / 2, 0);
				}
				break;
			case BoxArray.右下:
				for (int i = 1; i < boxChilds.Length; i++)
				{
					boxChilds[i].localPosition = new Vector3(firstBoxPosition.x + i * boxSize.x / 2, firstBoxPosition.y - i * boxSize.x / 2, 0);
				}
				break;
		}
	}

	// 设置集体停滞时间
	void SetStagnationTime()
	{
		// Maps tween time to progress: it reaches 1 at 1 - stagnationTime / (2 * moveTime) and
		// stays there, so each pass ends with a hold of half stagnationTime. With moveTime 2 and
		// stagnationTime 1 the middle key sits at 0.75, giving 1.5 s of motion and 0.5 s still; a
		// stagnationTime above 2 * moveTime would put that key before 0.
		Keyframe[] pointList = new Keyframe[3];
		pointList[0] = new Keyframe(0.0f, 0.0f);
		pointList[1] = new Keyframe(1 - stagnationTime / (2 * moveTime), 1.0f);
		pointList[2] = new Keyframe(1.0f, 1.0f);
		cure = new AnimationCurve(pointList);
	}

	#endregion

	#region 移动碰撞回调

	//碰撞检测 
	void OnTriggerEnter(Collider other)
	{
		// Matches by GameObject name rather than tag or layer; IsMoving keeps later entries from
		// restarting the tweens.
		if (other.name == "Player" && !IsMoving)
		{
			//移动箱子
			WDebug.WLog("Move");
			MoveBox();
			IsMoving = true;
		}
	}

	#endregion

	#region 移动方法

	void MoveZuoShang(int moveDirection)
	{
		// 左上： 箱子排序-左边 ， 移动方式-往右
		moveDirection = moveType == MoveType.正向 ? 1 : -1;
		if (!IsMiddle)
		{
			if (moveType == MoveType.正向)
			{
				// X移动
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveX((firstBoxPosition.x + moveDirection * i * boxSize.x / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
			}
			else
			{
				// Y移动
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveY((firstBoxPosition.y + moveDirection * i * boxSize.y / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
			}
		}
		else
		{
			// With IsMiddle the target is the current position plus i steps. Taking equal x and y
			// sizes, box 2 at (-2, +2) goes to x 0 under 正向, leaving one column above box 0, while
			// the other type sends y to 0, giving a row.
			if (moveType == MoveType.正向)
			{
				// X移动
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveX((boxChilds[i].localPosition.x + moveDirection * i * boxSize.x / 2), moveTime).SetEase(cure).SetLoops(IsLoop ? -1 : 0, LoopType.Restart);
				}
			}
			else
			{
				// Y移动
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveY((boxChilds[i].localPosition.y + moveDirection * i * boxSize.y / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
			}
		}
	}

	void MoveZuoXia(int moveDirection)
	{
		// 左下： 箱子排序-左边 ， 移动方式-往上
		moveDirection = moveType == MoveType.正向 ? 1 : -1;
		if (!IsMiddle)
		{
			if (moveType == MoveType.正向)
			{
				// Y移动
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveY((firstBoxPosition.y + moveDirection * i * boxSize.y / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
			}
			else
			{
				// X移动
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveX((firstBoxPosition.x + moveDirection * i * boxSize.x / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
			}
		}
		else
		{
			if (moveType == MoveType.正向)
			{
				// Y移动
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveY((boxChilds[i].localPosition.y + moveDirection * i * boxSize.y / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
			}
			else
			{
				// X移动
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveX((boxChilds[i].localPosition.x + moveDirection * i * boxSize.x / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
			}
		}
	}

	void MoveYouShang(int moveDirection)
	{
		// 右上： 箱子排序-右边 ， 移动方式-往下
		moveDirection = moveType == MoveType.正向 ? -1 : 1;
		if (!IsMiddle)
		{
			if (moveType == MoveType.正向)
			{
				// Y移动
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveY((firstBoxPosition.y + moveDirection * i * boxSize.y / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
			}
			else
			{
				// X移动
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveX((firstBoxPosition.x + moveDirection * i * boxSize.x / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
			}
		}
		else
		{
			if (moveType == MoveType.正向)
			{
				// Y移动
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveY((boxChilds[i].localPosition.y + moveDirection * i * boxSize.y / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
			}
			else
			{
				// X移动
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveX((boxChilds[i].localPosition.x + moveDirection * i * boxSize.x / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
			}
		}
	}

	void MoveYouXia(int moveDirection)
	{
		// 右下： 箱子排序-右边 ， 移动方式-往左
		moveDirection = moveType == MoveType.正向 ? -1 : 1;
		if (!IsMiddle)
		{
			if (moveType == MoveType.正向)
			{
				// X移动
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveX((firstBoxPosition.x + moveDirection * i * boxSize.x / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
			}
			else
			{
				// Y移动
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveY((firstBoxPosition.y + moveDirection * i * boxSize.y / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
			}
		}
		else
		{
			if (moveType == MoveType.正向)
			{
				// X移动
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveX((boxChilds[i].localPosition.x + moveDirection * i * boxSize.x / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
			}
			else
			{
				// Y移动
				for (int i = 0; i < boxChilds.Length; i++)
				{
					boxChilds[i].DOLocalMoveY((boxChilds[i].localPosition.y + moveDirection * i * boxSize.y / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure);
				}
			}
		}
	}

	// 延时移动逻辑
	IEnumerator DelayMove(int moveDirection)
	{
		yield return new WaitForSeconds(1);
		int i = 1;
		while (i < boxChilds.Length)
		{
			boxChilds[i].DOLocalMoveX((boxChilds[i].localPosition.x + moveDirection * i * boxSize.x / 2), moveTime).SetLoops(IsLoop ? -1 : 0, LoopType.Restart).SetEase(cure).OnStepComplete(() =>
												{
													WDebug.WLog("进入暂停逻辑");
												});
			i++;
		}
	}

	#endregion



}
