using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using GALRIRIX.BLL.DB;
using GALRIRIX.Common.DataMap;

namespace GALRIRIX.BLL.DB
{
	///<summary>
	///Базовый класс для слоя доступа к данным, включает в себя некоторые
	///вспомогательные методы для заполнения данных и подготовки списков.
	///</summary>
	public class Base
	{
		///<summary>Заполнить данными</summary>
		///<param name="ds">DataSet для заполнения</param>
		///<param name="commandText">SQL-выражение</param>
		///<param name="descriptor">Дескриптор таблицы, которая будет заполнена</param>
		public static void FillDataset(IRootDataSet ds, string commandText, ITableD descriptor)
		{
			// Fills the table named by descriptor.LName in the root dataset, using the dataset's
			// own connection string and plain SQL text.
			SqlHelper.FillDataset(ds.ConnectionString, CommandType.Text, commandText, ds.RootDataSet, new string[] {descriptor.LName});
		}
        public static void FillDataset(IRootDataSet ds, string commandText, ITableD descriptor,params SqlParameter[] commandParameters)
		{
			// Same as above, with parameters passed to the SQL text.
			SqlHelper.FillDataset(ds.ConnectionString, CommandType.Text, commandText, ds.RootDataSet, new string[] {descriptor.LName}, commandParameters);
		}

		///<summary>
		///Подготовить список, который будет заполняться содержимым перечисления
		///Возвращает объект BLLList.
		///</summary>
		///<param name="containedType">Тип элементов</param>
		///<param name="DeleteOnCommit">Признак отложенного удаления: в случае true, объект будет удален только после вызова CommitEvents</param>
		///<param name="e">Перечисление. При этом элементы не добавляются в кэш</param>
		public static IList PrepareList(Type containedType, bool DeleteOnCommit, IEnumerable e)
		{
			// Every element of e goes through BLLList.Add, so each must be a BaseWrapper and ends
			// up linked to the new list.
			BLLList bll = new BLLList(containedType, DeleteOnCommit);
			foreach(object o in e)
			{
				bll.Add(o);
			}
			return bll;
		}
	}
}
