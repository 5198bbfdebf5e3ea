/*
 * Business-layer contracts: a home opens transactions and gives the time; transactions commit,
 * roll back, open further transactions and list warnings.
 */
using System;
using System.Collections;

namespace GALRIRIX.BLL
{
	public interface IHome
	{
		ITransaction StartTransaction();

		GALRIRIX.Common.ITimeProvider TimeProvider { get; }
	}
	
	
	public interface ITransaction
	{
		void Commit();
		void Rollback();

		ITransaction StartTransaction();

		IEnumerable Warnings { get; }
	}
	

	public interface IDeleteable
	{
		void Delete(ITransaction t);
	}


	public interface IEditable
	{
		void StartEdit(ITransaction t);
	}
}
