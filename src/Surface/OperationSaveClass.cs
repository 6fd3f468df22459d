/*
 * Stores an X, Y and N triple that is set once in the constructor and read-only afterwards.
 */
namespace NumberPlaceMakerForm.Surface
{
	public class OperationSaveClass
	{
		public int X{get;private set;}
		public int Y{get;private set;}
		public int N{get;private set;}

		public OperationSaveClass(int X,int Y,int N)
		{
			this.X = X;
			this.Y = Y;
			this.N = N;
		}
	}
}
