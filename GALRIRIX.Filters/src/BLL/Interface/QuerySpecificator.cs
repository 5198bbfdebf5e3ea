using GALRIRIX.Common;

namespace GALRIRIX.BLL.Interface
{
	/// <summary>
	/// Описывает параметры, задающие подмножество выборки:
	/// - Первая строка, но не больше заданной
	/// - Последняя
	/// - Все строки
	/// - Строка в указанных пределах вокруг заданной
	/// - И т.п.
	/// </summary>
	public class QuerySpecificator
	{
        public IWrapper Wrapper;
		public int MaxSize;
		/// <summary>
		/// With the default constructor, Position is 0 and MaxSize is 200.
		/// </summary>
		public int Position;//-1 для последнего, отрицательное число n для n-1 позиции от конца, положительное число - начиная с первой

		//Конструктор. Параметры устанавливают значения MaxSize и Position по умолчанию.
		//Нуль для позиции, 200 для максимального размера подмножества.
		public QuerySpecificator()
		{
            Wrapper = null;
            MaxSize = 200;
			Position = 0;
		}
		/// <summary>
		/// Position is given before MaxSize.
		/// </summary>
		public QuerySpecificator(IWrapper w, int p, int m)
		{
            Wrapper = w;
            MaxSize = m;
			Position = p;
		}
		public void All()
		{
			MaxSize = 0;
			Position = -1;
		}

		/// <summary>
		/// One shared instance with writable fields, so a change to it is seen by every caller.
		/// </summary>
		public static QuerySpecificator GetAll = new QuerySpecificator(null, 0, -1);
	}
}
