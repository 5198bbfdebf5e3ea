/*
 * Driver on top of the Jet one that rewrites each generated SQL command so that several LEFT joins
 * are nested in parentheses, as Jet SQL needs when a FROM clause has more than one join.
 * GenerateCmnd first rebuilds the command text through the driver's SqlStringFormatter.
 * GenerateCommand then counts " left " occurrences and, when there are two or more, opens one
 * parenthesis per extra join right after FROM and closes one before each later join.
 */
namespace NORROTO.NHiber
{
    using System;
	using System.Data;

	using NHibernate;
	using NHibernate.Dialect;
	using NHibernate.Driver;
	using NHibernate.Id;
	using NHibernate.SqlCommand;
	using NHibernate.SqlTypes;

    
    public class MyDriver : NHibernate.JetDriver.JetDriver
    {

        /// <summary>
        /// Lets the base build the command, then replaces its text with the formatter's output for
        /// the same SqlString, so parameters appear in the driver's own placeholder form.
        /// </summary>
        private System.Data.Common.DbCommand GenerateCmnd(System.Data.CommandType type, NHibernate.SqlCommand.SqlString sqlString, NHibernate.SqlTypes.SqlType[] parameterTypes)
        {
            System.Data.Common.DbCommand cmnd = base.GenerateCommand(type, sqlString, parameterTypes);
            NHibernate.Driver.SqlStringFormatter stQueryFormatter = GetSqlStringFormatter();
            stQueryFormatter.Format(sqlString);
            cmnd.CommandText = stQueryFormatter.GetFormattedText();
            return cmnd;
        }

        public override System.Data.Common.DbCommand GenerateCommand(System.Data.CommandType type, NHibernate.SqlCommand.SqlString sqlString, NHibernate.SqlTypes.SqlType[] parameterTypes)
        {
            System.Data.Common.DbCommand cmnd = GenerateCmnd(type, sqlString, parameterTypes);
            string command = cmnd.CommandText;
            int i = 0;
            string sustr = " left ";
            int k = command.ToLower().IndexOf(sustr, 0);
            // i ends as the number of case-insensitive " left " matches; the loop stops at the
            // first miss, and a match at position 0 is not counted.
            while (k > 0)
            {
                k = command.ToLower().IndexOf(sustr, k + 1);
                i++;
            }


            if (i > 1)
            {

                string closings = "";
                k = 0;
                // With three joins, "from A left join B on x left join C on y left join D on z"
                // becomes "from ((A left join B on x) left join C on y) left join D on z": the
                // loop closes before the second join and the insert after it closes before the
                // third.
                for (int c = 1; c < i; c++)
                {
                    closings += "(";
                    k = command.IndexOf(sustr, k);
                    if (c != 1)
                        command = command.Insert(k, ")");
                    // Steps past the join just found, and past any parenthesis put before it, so
                    // the next search finds the following join.
                    k = k + 2;
                }
                command = command.Insert(command.ToLower().IndexOf(sustr, k), ")");

                k = command.ToLower().IndexOf(" from ");
                // For a count(*) command the opening parentheses go after the second " from " when
                // there is one, else after the first.
                if (command.IndexOf(" count(*) ") > 0)
                {
                    int next = command.ToLower().IndexOf(" from ", k + 1);
                    if (next > 0)
                        k = next;
                }
                command = command.Insert(k + 6, closings);

            }
            cmnd.CommandText = command;

            return cmnd;
        }
    }

}
