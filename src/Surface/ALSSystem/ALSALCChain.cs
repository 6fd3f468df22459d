/*
 * Turns an alternating chain of group possibilities into step-by-step navigation pages: a strong
 * link between entries 0 and 1, a weak link between 1 and 2, a strong link between 2 and 3, and so
 * on. Each strong pair is resolved to its ALS/ALC, which goes into ACL with a number, and its
 * members go into DCL with the same number. Each weak pair goes into WLL and is explained by the
 * cell or number that connects it. Every page is drawn from all records gathered so far, so later
 * pages show the growing chain. The weak-link step relies on the two neighbouring ALS/ALCs already
 * being in ACL.
 */
using NumberPlaceMakerForm.Surface.Navigation;
using NumberPlaceMakerForm.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NumberPlaceMakerForm.Surface.ALSSystem
{
	/// <summary>
	/// ALSALCChainのクラス
	/// ※各ALSALCのリンク状態はGroupPossibilityのリストで保持する
	/// </summary>
	public class ALSALCChain
	{
		/// <summary>
		/// ALSALCChainを作り上げる各グループのリスト
		/// </summary>
		private List<GroupPossibility> DGPList;
		/// <summary>
		/// BigSurface instance
		/// </summary>
		private BigSurface BS;
		/// <summary>
		/// 保有するALSALCのリスト
		/// </summary>
		private List<Tuple<ALSALCBase, int>> ACL;
		/// <summary>
		/// 保有するDGPのリスト
		/// </summary>
		private List<Tuple<GroupPossibility, int>> DCL;
		/// <summary>
		/// 保有するStrongLinkのペア
		/// </summary>
		private List<Tuple<GroupPossibility, GroupPossibility>> SLL;
		/// <summary>
		/// 保有するWeakLinkのペア
		/// </summary>
		private List<Tuple<GroupPossibility, GroupPossibility>> WLL;
		/// <summary>
		/// ALS/ALC作成の際の色開始番号
		/// </summary>
		private int nColorStartNumber;
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="DGPList">チェーンを形成するDGPのリスト</param>
		/// <param name="BS">チェーン解析を行うBigSurface</param>
		/// <param name="nColorStartNumber">色開始番号</param>
		public ALSALCChain(List<GroupPossibility> DGPList, BigSurface BS, int nColorStartNumber)
		{
			// The list is kept by reference, not copied, so changes the caller makes to it show up
			// in later output and in ToString.
			this.DGPList = DGPList;
			this.BS = BS;
			this.nColorStartNumber = nColorStartNumber;

			// The four record lists start empty and are only filled by the strong and weak link
			// steps; nothing clears them, so records pile up across calls on one instance.
			ACL = new List<Tuple<ALSALCBase, int>>();
			DCL = new List<Tuple<GroupPossibility, int>>();
			SLL = new List<Tuple<GroupPossibility, GroupPossibility>>();
			WLL = new List<Tuple<GroupPossibility, GroupPossibility>>();
		}
		/// <summary>
		/// ナビゲーションデータを作る
		/// </summary>
		/// <param name="NDS">格納先のNavigationDataSet</param>
		/// <param name="OutputType">出力レベル</param>
		public void CreatenNavigationData(NavigationDataSet NDS, LinkNavigationType OutputType)
		{
			//長さが2以上ではない場合は何もしない
			if (DGPList.Count < 2) return;
			//最初、DGPからPossibilityが削除された時を基準に作る
			//まずは長さ2のALS/ALC
			for(int i=0;i<DGPList.Count-1;i++)
			{
				// Odd steps build the next strong link ahead of the weak link that joins it,
				// because the weak-link page needs both neighbouring ALS/ALCs in ACL. Trace for
				// six entries: i=0 gives strong 0=1, i=1 strong 2=3, i=2 weak 1-2, i=3 strong 4=5,
				// i=4 weak 3-4.
				if(i%2==0)
				{
					//stronglink
					if(i==0)
					{
						// The number is nColorStartNumber plus i, so successive strong pairs get
						// offsets 0, 1, 3, 5 and so on rather than consecutive values.
						var ND = GetStrongLinkNavigationData(DGPList[0], DGPList[1], nColorStartNumber+i, OutputType);
						// Each page ends with the whole chain text from ToString, so the reader
						// sees which chain the step belongs to.
						ND.sContent += "\r\n解説中のリンク：\r\n" + ToString();
						NDS.AddND(ND);
					}
					else
					{
						// At an even step after the first, DGPList[i-1] and DGPList[i] are the
						// ends of the two strong pairs built at the previous steps.
						var ND = GetWeakLinkNavigationData(DGPList[i - 1], DGPList[i], OutputType);
						ND.sContent += "\r\n解説中のリンク：\r\n" + ToString();
						NDS.AddND(ND);
					}
				}
				else
				{
					// When no full strong pair remains after i+1, the last entry is reached
					// through a weak link instead; for five entries, i=3 yields weak 3-4.
					if (DGPList.Count >= i + 3)
					{
						//strongLink
						var ND = GetStrongLinkNavigationData(DGPList[i + 1], DGPList[i + 2], nColorStartNumber+i, OutputType);
						ND.sContent += "\r\n解説中のリンク：\r\n" + ToString();
						NDS.AddND(ND);
					}
					else
					{
						var ND = GetWeakLinkNavigationData(DGPList[i], DGPList[i + 1], OutputType);
						ND.sContent += "\r\n解説中のリンク：\r\n" + ToString();
						NDS.AddND(ND);
					}
				}
			}
		}
		/// <summary>
		/// strongLinkによって生じるALSALCの表示データを得る
		/// </summary>
		private NavigationData GetStrongLinkNavigationData(GroupPossibility DGP1, GroupPossibility DGP2, int nALSALCNumber, LinkNavigationType OutputType)
		{
			// A missing side, or no ALS/ALC found for the pair, is treated as an impossible state
			// and throws.
			if (DGP1 == null || DGP2 == null) throw new InvalidOperationException();
			var ALSBase = DGP1.SearchALSALC(DGP2);
			if (ALSBase == null) throw new InvalidOperationException();
			var ND = new NavigationData();
			//ALS/ALC内すべてのDGPを表示する(ここでDGP1,DGP2を表示可能)
			ALSBase.CreateNavigationDataCreateVersion(ND, nALSALCNumber, OutputType);
			// The ALS/ALC and each of its members are recorded with this number, so every later
			// page redraws them the same way.
			ACL.Add(new Tuple<ALSALCBase, int>(ALSBase, nALSALCNumber));
			foreach (var v in ALSBase.DGPList)
			{
				DCL.Add(new Tuple<GroupPossibility, int>(v, nALSALCNumber));
			}
			//SL入り作成の場合はStrongLinkのペアを登録する
			if (OutputType == LinkNavigationType.StrongWeak)
			{
				// Strong-link lines are recorded only for StrongWeak output; other output types
				// show the ALS/ALC members without the connecting strong line.
				SLL.Add(new Tuple<GroupPossibility, GroupPossibility>(DGP1, DGP2));
			}

			// Drawing every record, not just this pair, makes each page show the chain built so
			// far.
			DrawAllDGPAndLink(ND);

			// The title is extended with "first=second" to name the strong pair.
			ND.sTitle += "(" + DGP1.ToString() + "=" + DGP2.ToString() + ")";
			return ND;
		}
		private NavigationData GetWeakLinkNavigationData(GroupPossibility DGP1, GroupPossibility DGP2, LinkNavigationType OutputType)
		{
			if (DGP1 == null || DGP2 == null) throw new InvalidOperationException();
			//前のALSALCがあることが必要
			if (ACL.Count < 2) throw new InvalidOperationException();
			// Unlike strong links, the weak pair is recorded for every output type, and before the
			// reason lookup, so its line is drawn even when no reason is found.
			WLL.Add(new Tuple<GroupPossibility, GroupPossibility>(DGP1, DGP2));
			var ND = new NavigationData();
			//共通部分となるマスを表示する
			var b = DGP1.SearchWeakConnectionReason(DGP2);
			// When no reason is returned, nothing is colored and title and content stay empty,
			// leaving only the chain text the caller appends.
			if (b != null)
			{
				// GetType equality matches the exact class only, so an instance of a subclass of
				// ButtonEx or NumberButton falls through both branches.
				if (b.GetType() == typeof(ButtonEx))
				{
					ND.AddButtonColor(b as ButtonEx, ColorSelector.LSColor_Green);
					//SLINと非IN
					if (OutputType == LinkNavigationType.StrongWeak)
					{
						// The text names the last two entries in ACL, which are the two ALS/ALCs
						// this weak link joins, because the calling loop records both strong pairs
						// before the weak link between them.
						ND.sTitle = "Restricted Common検出(" + DGP1.ToString() + "-" + DGP2.ToString()+")";
						ND.sContent = "緑で示したマスにおいて、「このマスに" + DGP1.NumberList.ListToString() +
							"のうち何れかが入る」ことと、" + "\n「このマスに" + DGP2.NumberList.ListToString() + "のうち何れかが入る」" +
							"ことは同時には成立しません。\n従って、先に述べた2つのALS/ALC(" +
							ACL[ACL.Count-2].Item1.ToString()+"と"+ACL[ACL.Count-1].Item1.ToString()+")の間には\r\n" +
							"Restricted Common(つまりマス"+(b as ButtonEx).ToString()+")が存在することになります。";
					}
					else
					{
						ND.sTitle = "弱いリンク形成(" + DGP1.ToString() + "-" + DGP2.ToString() + ")";
						ND.sContent = "緑で示したマスにおいて、「このマスに" + DGP1.NumberList.ListToString() +
							"のうち何れかが入る」可能性と、" + "\n「このマスに" + DGP2.NumberList.ListToString() + "のうち何れかが入る」" +
							"可能性は同時には成立しません。\n" + "つまり、このマスに"+DGP1.NumberList.ListToString()+"のうち1つが入るのであれば"+
							DGP2.NumberList.ListToString()+"の数字は何れも入らず、\n" + "またこのマスに"+DGP2.NumberList.ListToString()+
							"のうち1つが入るのであれば"+DGP1.NumberList.ListToString()+"の数字は何れも入らない、\nという関係が成り立っています。" + 
							"\r\n以上より、これら2つの可能性の間にはこのマスを介した弱いリンクが存在することになります。";
					}
				}
				else if(b.GetType()==typeof(NumberButton))
				{
					// Everything reached through nb.g is colored blue first; the member buttons of
					// both sides are then recolored green, so only the remaining buttons stay
					// blue.
					var nb = b as NumberButton;
					//青
					ND.AddButtonColor(nb.g, ColorSelector.LSColor_Blue);
					//緑
					var templist = new List<ButtonEx>();
					templist.AddRange(DGP1.POButtonList);
					templist.AddRange(DGP2.POButtonList);
					// Clearing drops every color already on these buttons, including the blue just
					// added, so they end up green alone before the chain records are drawn.
					ND.ClearButtonColor(templist);
					ND.AddButtonColor(templist, ColorSelector.LSColor_Green);
					if (OutputType == LinkNavigationType.StrongWeak)
					{
						ND.sTitle = "Restricted Common検出(" + DGP1.ToString() + "-" + DGP2.ToString() + ")";
						ND.sContent = "青・緑で示したグループにおいて、数字" + nb.n.ToString() + "は、仮に緑で示したマスに入るとしてもそのうち1つにのみ入ります。"
							+ "\nつまり、「" + DGP1.POButtonList.ListToString() + "のうち何れか1つに" + nb.n.ToString() + "が入る」" +
							"ことと、「" + DGP2.POButtonList.ListToString() + "のうち何れか1つに" + nb.n.ToString() + "が入る」" +
							"ことは同時には成立しません。\n従って、先に述べた2つのALS/ALC(" +
							ACL[ACL.Count - 2].Item1.ToString() + "と" + ACL[ACL.Count - 1].Item1.ToString() +
							")の間には\nRestricted Common(数字" + nb.n.ToString() + ")が存在することになります。";
					}
					else
					{

						ND.sTitle = "弱いリンク形成(" + DGP1.ToString() + "-" + DGP2.ToString() + ")";
						ND.sContent = "青・緑で示したグループにおいて、数字" + nb.n.ToString() + "は、仮に緑で示したマスに入るとしてもそのうち1つにのみ入ります。"
							+ "\nつまり、"+ DGP1.POButtonList.ListToString() + "のうち何れか1つに" + nb.n.ToString() + "が入るなら" +
							DGP2.POButtonList.ListToString()+"には" + nb.n.ToString() + "が入らず、\nまた" + DGP2.POButtonList.ListToString() +
							"のうち何れか1つに" + nb.n.ToString() + "が入るなら" + DGP1.POButtonList.ListToString() + "には"+nb.n.ToString() +
							"が入らない、\nという関係が成り立っています。\n以上より、"+DGP1.POButtonList.ListToString()+"と"+DGP2.POButtonList.ListToString()+
							"の間には\n"+nb.n.ToString()+"を介した弱いリンクが存在することになります。";
					}
				}
			}
			// Drawn after the reason colors, so member colors and lines are added on top of the
			// green and blue.
			DrawAllDGPAndLink(ND);
			return ND;
		}
		/// <summary>
		/// 手続きによるチェーンのナビゲーションデータを取得する。
		/// </summary>
		/// <returns></returns>
		public NavigationData GetChainNavigationData()
		{
			// Draws only what earlier link steps recorded; on a fresh instance the result is
			// empty.
			var ND = new NavigationData();
			DrawAllDGPAndLink(ND);
			return ND;
		}
		/// <summary>
		/// ND内に各DCLとSLL,WLLを描画する
		/// </summary>
		private void DrawAllDGPAndLink(NavigationData ND)
		{
			//各ALS/ALCの描画
			foreach (var v in DCL)
			{
				// Each member is drawn with the number of the ALS/ALC it was recorded under.
				v.Item1.AddNavigationData(ND, v.Item2);
			}
			//STLの線分を描く
			foreach (var v in SLL)
			{
				ND.AddLineData(v.Item1, v.Item2, NavigationLineType.StrongLink);
			}
			//WTLの線分を描く
			foreach (var v in WLL)
			{
				ND.AddLineData(v.Item1, v.Item2, NavigationLineType.WeakLink);
			}
		}

		/// <summary>
		/// 文字列化したものを返す
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			// Even positions are followed by "=" and odd ones by "-", matching the strong/weak
			// alternation; four entries give A=B-C=D. A line break follows entries 10, 20 and so
			// on.
			for (int i = 0; i < DGPList.Count - 1; i++)
			{
				sb.Append(DGPList[i].ToString());
				if (i % 2 == 0)
				{
					sb.Append("=");
				}
				else
				{
					sb.Append("-");
				}
				if (i % 10 == 0 && i != 0)
				{
					sb.Append("\r\n");
				}
			}
			// The last entry is appended without a link sign; an empty list makes this index -1
			// and throws.
			sb.Append(DGPList[DGPList.Count - 1].ToString());
			return sb.ToString();
		}

	}
}
