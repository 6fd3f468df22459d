/*
 * Event data that carries a single FormState, supplied through the constructor, to event handlers.
 */
using System;

namespace NumberPlaceMakerForm
{
	public class AddFormStateEventArgs : EventArgs
	{
		public FormState AddContent;

		public AddFormStateEventArgs(FormState AddContent)
		{
			this.AddContent = AddContent;
		}
	}
}
