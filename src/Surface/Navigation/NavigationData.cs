/*
 * Collects what one navigation page displays: background colors per cell button, colors per
 * possibility, lines between group possibilities or between two buttons, and a title, text, flag
 * and optional bitmap. The AddButtonColor overloads fan out to the ButtonEx version, which keeps
 * at most one entry per button and merges further colors into it. Possibility colors instead keep
 * only the first color set given for each possibility. ClearButtonColor and ClearPossibilityColor
 * remove entries so a later call can recolor them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using NumberPlaceMakerForm.Surface.ALSSystem;

namespace NumberPlaceMakerForm.Surface.Navigation
{
	/// <summary>
	/// 画面表示状態から見たNavigationDataBaseの派生クラスインスタンス組
	/// </summary>
	public class NavigationData
	{
		/// <summary>
		/// ボタン表示色の変更情報
		/// </summary>
		public List<NavigationDataButton> ButtonColorData { get; private set; }
		/// <summary>
		/// 可能性表示色の変更情報
		/// </summary>
		public List<NavigationDataPossibility> PossibilityColorData { get; private set; }
		/// <summary>
		/// DGP間を結ぶ線の情報
		/// </summary>
		public List<NavigationLineData> LineData { get; private set; }
		/// <summary>
		/// 単純な可能性間を結ぶ線の情報
		/// </summary>
		public List<NavigationLineSimpleData> SimpleLineData { get; private set; }
		/// <summary>
		/// ゲーム画面の状態決定を行うためのフラグ
		/// </summary>
		public int nFlag { get; set; }
		/// <summary>
		/// 表示画像
		/// </summary>
		public Bitmap BigBitmap { get; set; }
		/// <summary>
		/// 内容(詳細な説明文)
		/// </summary>
		public String sContent { get; set; }
		/// <summary>
		/// 内容のタイトル(タイトルバーに表示する)
		/// </summary>
		public String sTitle { get; set; }
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public NavigationData()
		{
			// The lists start empty and the strings start as empty text, so callers can append to
			// sTitle and sContent without a null check.
			ButtonColorData = new List<NavigationDataButton>();
			PossibilityColorData = new List<NavigationDataPossibility>();
			this.LineData = new List<NavigationLineData>();
			SimpleLineData = new List<NavigationLineSimpleData>();
			nFlag = 0;
			sTitle = "";
			sContent = "";
			BigBitmap = null;
		}
		public NavigationData Copy()
		{
			// Only the four lists and nFlag are carried over, while title, content and bitmap
			// start fresh. Entries are shared, not cloned, so adding a color to a copied button
			// entry also changes the original.
			NavigationData Temp = new NavigationData();
			Temp.ButtonColorData.AddRange(ButtonColorData);
			Temp.PossibilityColorData.AddRange(PossibilityColorData);
			Temp.LineData.AddRange(this.LineData);
			Temp.nFlag = nFlag;
			Temp.SimpleLineData.AddRange(SimpleLineData);
			return Temp;
		}


		/// <summary>
		/// buttonExに色情報を追加する
		/// </summary>
		public void AddButtonColor(PossibilityBase PB, Color BGColor)
		{
			// The Button of each possibility object in the list receives the color.
			foreach(var v in PB.ReadOnlyPossibilityList)
			{
				AddButtonColor(v.Button, BGColor);
			}
		}
		public void AddButtonColor(IEnumerable<PossibilityBase> PBList, Color BGColor)
		{
			foreach(var v in PBList)
			{
				AddButtonColor(v, BGColor);
			}
		}
		public void AddButtonColor(Group g, Color BGColor)
		{
			// Each button of the group is handed to the overload that matches its type.
			foreach(var v in g.ButtonList)
			{
				AddButtonColor(v, BGColor);
			}
		}


		public void AddButtonColor(ButtonElement BE, Color BGColor)
		{
			// Each entry of arrPossibility is handed to the overload that matches its type.
			foreach (var v in BE.arrPossibility)
			{
				AddButtonColor(v, BGColor);
			}
		}

		/// <summary>
		/// ButtonExに色情報を追加する
		/// </summary>
		public void AddButtonColor(ButtonEx b, Color BGColor)
		{
			//ボタンのリストを見る
			foreach (NavigationDataButton _NDB in ButtonColorData)
			{
				//すでにボタンがあるなら背景色リストに背景色を追加して終了
				if (_NDB.Button.Equals(b))
				{
					// The colors form a HashSet, so repeating a color on one button keeps one
					// copy; green then blue gives a single entry holding both.
					_NDB.NavigtionColorList.Add(BGColor);
					return;
				}
			}
			//ボタンがなかった場合はNDBインスタンスを追加する
			ButtonColorData.Add(new NavigationDataButton(b, BGColor));
			return;
		}
		/// <summary>
		/// シート内のすべてのボタンリストに色情報を追加する
		/// </summary>
		public void AddButtonColor(IEnumerable<ButtonEx> ButtonList, Color BGColor)
		{
			foreach (var v in ButtonList)
			{
				AddButtonColor(v, BGColor);
			}
		}
		/// <summary>
		/// ボタンに付属しているすべての背景色情報を削除する
		/// </summary>
		public void ClearButtonColor(ButtonEx b)
		{
			//ボタンのリストを見る
			for (int i=0;i<ButtonColorData.Count;i++)
			{
				//該当ボタンがあった場合はそれを削除して終了
				if (ButtonColorData[i].Button.Equals(b))
				{
					// AddButtonColor keeps one entry per button, so removing the first match
					// removes every color of that button; a button without an entry is ignored.
					ButtonColorData.Remove(ButtonColorData[i]);
					return;
				}
			}
		}
		public void ClearButtonColor(PossibilityBase PB)
		{
			foreach(var v in PB.ReadOnlyPossibilityList)
			{
				ClearButtonColor(v.Button);
			}
		}
		public void ClearButtonColor(IEnumerable<PossibilityBase> PBList)
		{
			foreach(var v in PBList)
			{
				ClearButtonColor(v);
			}
		}
		public void ClearButtonColor(IEnumerable<ButtonEx> ButtonList)
		{
			foreach (var v in ButtonList)
			{
				ClearButtonColor(v);
			}
		}
		public void ClearPossibilityColor(PossibilityBase PB)
		{
			foreach(var v in PB.ReadOnlyPossibilityList)
			{
				// Only possibilities still marked possible are checked, matching
				// AddPossibilityColor, which never stores the others.
				if(v.bPossible)
				{
					for (int i=0;i<PossibilityColorData.Count;i++)
					{
						if(PossibilityColorData[i].PO.Equals(v))
						{
							// Stepping i back after RemoveAt revisits the index the next entry
							// shifted into, so consecutive matches are not skipped.
							PossibilityColorData.RemoveAt(i);
							i--;
						}
					}
				}
			}
		}
		/// <summary>
		///possibilityExに色情報を追加する
		/// </summary>
		public void AddPossibilityColor(PossibilityBase PB, PossibilityColorSet ColorSet)
		{
			foreach (var v in PB.ReadOnlyPossibilityList)
			{
				if (v.bPossible)
				{
					// An existing entry wins: coloring one possibility red and then blue leaves it
					// red, so it must be cleared before it can be recolored.
					if (PossibilityColorData.Exists(_NDP => _NDP.PO.Equals(v))) continue;
					PossibilityColorData.Add(new NavigationDataPossibility(v, ColorSet.BGColor, ColorSet.TextColor));
				}
			}
		}
		public void AddPossibilityColor(IEnumerable<PossibilityBase> PBList, PossibilityColorSet ColorSet)
		{
			foreach(var v in PBList)
			{
				AddPossibilityColor(v, ColorSet);
			}
		}
		/// <summary>
		/// possibilityExの背景色変更情報を追加する
		/// </summary>
		public void AddPossibilityColor(IEnumerable<ButtonEx> ButtonList, IEnumerable<int> NumberList, PossibilityColorSet ColorSet)
		{
			foreach (ButtonEx b in ButtonList)
			{
				foreach (int n in NumberList)
				{
					// A number is colored only where IsExist reports it for that button; other
					// numbers are skipped silently.
					if (b.IsExist(n))
					{
						AddPossibilityColor(b.GetPossibilityObject(n), ColorSet);
					}
				}
			}
		}
		public void AddPossibilityColor(IEnumerable<ButtonEx> ButtonList, int n, PossibilityColorSet ColorSet)
		{
			foreach (ButtonEx b in ButtonList)
			{
				if (b.IsExist(n))
				{
					AddPossibilityColor(b.GetPossibilityObject(n), ColorSet);
				}
			}
		}
		public void AddPossibilityColor(ButtonEx b, IEnumerable<int> NumberList, PossibilityColorSet ColorSet)
		{
			foreach (int n in NumberList)
			{
				if (b.IsExist(n))
				{
					AddPossibilityColor(b.GetPossibilityObject(n), ColorSet);
				}
			}
		}
		public void AddPossibilityColor(ButtonEx b, int n, PossibilityColorSet ColorSet)
		{
			if (b.IsExist(n))
			{
				AddPossibilityColor(b.GetPossibilityObject(n), ColorSet);
			}
		}
		public void AddPossibilityColor(IEnumerable<ButtonEx> ButtonList, IEnumerable<NumberButton> NumberList, PossibilityColorSet ColorSet)
		{
			foreach (ButtonEx b in ButtonList)
			{
				foreach (NumberButton nb in NumberList)
				{
					int n = nb.n;
					if (b.IsExist(n))
					{
						AddPossibilityColor(b.GetPossibilityObject(n), ColorSet);
					}
				}
			}
		}
		/// <summary>
		/// DGPの線の情報を作る
		/// </summary>
		public void AddLineData(GroupPossibility DGP1, GroupPossibility DGP2, NavigationLineType LineType)
		{
			// Lines are appended without a duplicate check, so adding the same pair twice stores
			// two entries.
			LineData.Add(new NavigationLineData(DGP1, DGP2, LineType));
		}
		/// <summary>
		/// 単純なButtonExの接続線の情報を作る
		/// </summary>
		public void AddLineData(ButtonEx b1, ButtonEx b2, int n, NavigationLineType LineType)
		{
			SimpleLineData.Add(new NavigationLineSimpleData(b1, b2, n, LineType));
		}
		/// <summary>
		/// デストラクタ
		/// </summary>
		~NavigationData()
		{
			// The finalizer also calls Dispose, so the bitmap is released even when Dispose is
			// never called explicitly.
			Dispose();
		}
		/// <summary>
		/// 終了処理
		/// </summary>
		public void Dispose()
		{
			// The bitmap belongs to this object and is released here; the reference itself is left
			// in place.
			if (BigBitmap != null) BigBitmap.Dispose();

		}
	}
	/// <summary>
	/// ボタン表示色の変更用のデータ
	/// </summary>
	public class NavigationDataButton
	{
		/// <summary>
		/// 変更対象のButtonEx
		/// </summary>
		public ButtonEx Button { get; private set; }
		/// <summary>
		/// 変更色リスト
		/// </summary>
		public HashSet<Color> NavigtionColorList { get; private set; }
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public NavigationDataButton(ButtonEx b, Color InitialColor)
		{
			// Each entry starts with one color, so a new entry never has an empty color set.
			Button = b;
			NavigtionColorList = new HashSet<Color>();
			NavigtionColorList.Add(InitialColor);
		}
	}
	/// <summary>
	/// 可能性の色の変更用のデータ
	/// </summary>
	public class NavigationDataPossibility
	{
		/// <summary>
		/// 変更対象のPossibilityObject
		/// </summary>
		public PossibilityObject PO { get; private set; }
		/// <summary>
		/// 変更背景色
		/// </summary>
		public Color BGColor { get; private set; }
		/// <summary>
		/// 変更文字色
		/// </summary>
		public Color TextColor { get; private set; }
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public NavigationDataPossibility(PossibilityObject PO, Color BGColor, Color TextColor)
		{
			// Background and text colors are stored together for one possibility;
			// AddPossibilityColor takes both from a PossibilityColorSet.
			this.PO = PO;
			this.BGColor = BGColor;
			this.TextColor = TextColor;
		}
	}
	/// <summary>
	/// DGP間を結ぶ線の情報
	/// </summary>
	public class NavigationLineData
	{
		/// <summary>
		/// 結ぶ対象1
		/// </summary>
		public GroupPossibility DGP1 { get; private set; }
		/// <summary>
		/// 結ぶ対象2
		/// </summary>
		public GroupPossibility DGP2 { get; private set; }
		/// <summary>
		/// 線の種類
		/// </summary>
		public NavigationLineType LineType { get; private set; }
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="DGP1"></param>
		/// <param name="DGP2"></param>
		/// <param name="LineType"></param>
		public NavigationLineData(GroupPossibility DGP1, GroupPossibility DGP2, NavigationLineType LineType)
		{
			// The pair is stored in the order given; ALSALCChain passes its strong and weak pairs
			// in chain order.
			this.DGP1 = DGP1;
			this.DGP2 = DGP2;
			this.LineType = LineType;
		}
	}
	/// <summary>
	/// 単純なButtonEx間を結ぶ線の情報
	/// </summary>
	public class NavigationLineSimpleData
	{
		/// <summary>
		/// 結ぶ対象1
		/// </summary>
		public ButtonEx b1 { get; private set; }
		/// <summary>
		/// 結ぶ対象2
		/// </summary>
		public ButtonEx b2 { get; private set; }
		/// <summary>
		/// 描画用の数字
		/// </summary>
		public int n { get; private set; }
		/// <summary>
		/// 線の種類
		/// </summary>
		public NavigationLineType LineType { get; private set; }
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public NavigationLineSimpleData(ButtonEx b1, ButtonEx b2, int n, NavigationLineType LineType)
		{
			this.b1 = b1;
			this.b2 = b2;
			this.n = n;
			this.LineType = LineType;
		}
	}
}
