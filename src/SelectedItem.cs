/*
 * Keeps a picked-up item under the pointer until the mouse button is released, then discards it or
 * drops it into the scene. Awake reads two height thresholds from config. Update greys the item
 * below the use height. On release it destroys the item there; above it, it shrinks the item,
 * enables physics only above the physics height, stops updating and raises onDragDown.
 */
using UnityEngine;
using Pet.Audio;
using Pet.Data;
using System;

namespace Pet{
	/// <summary>
	/// 使用者拿起物品到資料料
	/// </summary>
	public class SelectedItem : MonoBehaviour{
		public static SelectedItem NowSelectedItem;
		public int id; //存放資料料內含有的實體id，以方便刪除
		public SpriteRenderer spriteMain;
		public Action<SelectedItem> onDragDown; //拖拉事件

		private float useItemMinHeight = 0; //使用物品最小高度
		private float usePhysicsMinHeight = 0; //物理作用最小高度
		private Rigidbody2D rigidbody2DThis;

		void Awake()
		{
			useItemMinHeight = ConfigDataManager.Instance.Find("Use_Item_Min_Height").Value.ToFloat();
			usePhysicsMinHeight = ConfigDataManager.Instance.Find("Use_Physics_Min_Height").Value.ToFloat();
			rigidbody2DThis = GetComponent<Rigidbody2D>();

			AudioService.PlaySound(AudioLoader.AudioName.Button_1);
		}

		#region 自訂函示
		void Update()
		{
			Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			pos.z = 0;
			transform.position = pos;

			bool inActivity = pos.y >= useItemMinHeight;
			spriteMain.color = inActivity ? Color.white : Color.grey;

			if(Input.GetMouseButtonUp(0))
			{
				if(!inActivity)
				{
					Destroy(gameObject);
					return;
				}
				rigidbody2DThis.simulated = pos.y >= usePhysicsMinHeight;
				transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				// Disabling the component stops Update, so the item stays where it was dropped.
				enabled = false;
				gameObject.SetLayerRecursively(10);

				if(onDragDown != null)
				{
					onDragDown(this);
				}
			}
		}
		#endregion

		/// <summary>
		/// 取自物品資料後初始化內容
		/// </summary>
		/// <param name="id">Identifier.</param>
		/// <param name="sprite">Sprite.</param>
		public void Init(int id, Sprite sprite)
		{
			this.id = id;
			spriteMain.sprite = sprite;
			// Runs Update once, so the item is already at the pointer with the right tint before
			// its first frame.
			Update();
		}
	}
}
