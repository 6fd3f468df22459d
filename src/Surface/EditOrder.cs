/*
 * Pairs an edit type with a PossibilityObject, and appends itself to a list only when no matching
 * edit is already there.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace NumberPlaceMakerForm.Surface
{
	public class EditOrder
	{
		public PossibilityObject PO{get;private set;}
		public EditOrderType Type{get;private set;}

		public EditOrder(EditOrderType Type,PossibilityObject PO)
		{
			this.Type = Type;
			this.PO = PO;
		}

		/// <summary>
		/// Matches when PO.Equals holds and Type is equal; a null PO on this side throws.
		/// </summary>
		public bool IsThisEditOrderSame(EditOrder EO)
		{
			if(this.PO.Equals(EO.PO) && this.Type == EO.Type){
				return true;
			}
			return false;
		}

		/// <summary>
		/// Scans the whole list each call, so cost grows with length; a match leaves the list
		/// unchanged.
		/// </summary>
		public void CheckAccuracyAndAddToAList(List<EditOrder> EditList)
		{
			foreach(EditOrder EO  in EditList){
				if(EO.IsThisEditOrderSame(this)){
					return;
				}
			}
			EditList.Add(this);
		}
	}
}
