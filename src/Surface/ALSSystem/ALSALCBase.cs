/*
 * Holds what an ALS or ALC is made of: a set of group possibilities and a copied list of the
 * navigation data sets that justified finding it. Subclasses decide the minimal drawing, while the
 * shared show version paints every member under one number. The generic subclass only fixes two
 * ButtonElement type parameters and forwards the reason list.
 */
using NumberPlaceMakerForm.Surface.Navigation;
using System.Collections.Generic;

namespace NumberPlaceMakerForm.Surface.ALSSystem
{
	/// <summary>
	/// ALSまたはALCベースクラス
	/// </summary>
	public abstract class ALSALCBase
	{
		/// <summary>
		/// ALS/ALCに属するGrouPossibilityのリスト
		/// </summary>
		public HashSet<GroupPossibility> DGPList;
		/// <summary>
		/// 出力用のナビゲーションデータを最小構成版で作る
		/// </summary>
		/// <param name="ND">出力先の格納先</param>
		/// <param name="nALSALCNumber">ALSALCに付与する番号(数字の種類数に相当)</param>
		/// <param name="OutputType">出力タイプ(各DGPやボタンに色を付与する必要があるかどうか)</param>
		public abstract void CreateNavigationDataCreateVersion(NavigationData ND, int nALSALCNumber, LinkNavigationType OutputType);
		/// <summary>
		/// ALSALC検出の根拠となるNavigationDataSetのリスト
		/// </summary>
		public List<NavigationDataSet> ReasonNDSList { get; private set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="ReasonNDSList">ALSALC検出の根拠となるNavigationDataSetのリスト</param>
		public ALSALCBase(List<NavigationDataSet> ReasonNDSList)
		{
			DGPList = new HashSet<GroupPossibility>();
			// The caller's list is copied into a fresh one, so later changes to it do not reach
			// this object; a null argument makes AddRange throw.
			this.ReasonNDSList = new List<NavigationDataSet>();
			this.ReasonNDSList.AddRange(ReasonNDSList);
		}
		/// <summary>
		/// 出力用のナビゲーションデータを表示版で作る
		/// </summary>
		/// <param name="ND">出力先の格納先</param>
		/// <param name="nALSALCNumber">ALSALCに付与する番号(数字の種類数に相当)</param>
		public void CreateNavigationDataShowVersion(NavigationData ND, int nALSALCNumber)
		{
			// Every member receives the same number, so all of them are drawn under one ALS/ALC
			// number; HashSet order decides the drawing order.
			foreach (GroupPossibility DGP in DGPList)
			{
				DGP.AddNavigationData(ND,nALSALCNumber);
			}
		}
		
	}
	public abstract class ALSALCBaseSub<ButtonTypeA,ButtonTypeB> : ALSALCBase
		where ButtonTypeA : ButtonElement where ButtonTypeB : ButtonElement
	{
		public ALSALCBaseSub(List<NavigationDataSet> ReasonNDSList) : base(ReasonNDSList) { }
	}
}
