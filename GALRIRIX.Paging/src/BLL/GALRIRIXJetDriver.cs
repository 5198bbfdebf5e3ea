/*
 * Rewrites the SQL that the base Jet driver builds, so that a statement with two or more LEFT
 * joins gets the nested parentheses Jet SQL uses for chained joins. GenerateCommand lets the base
 * class create the command and counts the " left " occurrences, ignoring case. It changes the text
 * only when there are at least two.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;

using NHibernate;

using NHibernate.JetDriver;

using NHibernate.SqlTypes;
using NHibernate.SqlCommand;
namespace GALRIRIX.BLL
{/// <summary>
    /// A NHibernate Driver for using the JetDB engine
    /// </summary>
    public class GALRIRIXJetDriver:JetDriver
    {
        
        public override System.Data.Common.DbCommand GenerateCommand(CommandType type, SqlString sqlString, SqlType[] parameterTypes)
        {
            System.Data.Common.DbCommand cmd = base.GenerateCommand(type, sqlString, parameterTypes);
            string command=cmd.CommandText;
            int joinCount = 0;
            string testStr = " left ";
            int iPos = command.IndexOf(testStr, 0, StringComparison.CurrentCultureIgnoreCase);
            while (iPos > 0)
            {
                iPos = command.IndexOf(testStr, iPos + 1, StringComparison.CurrentCultureIgnoreCase);
                joinCount++;
            }
            if (joinCount > 1)
            {
                string parenStr = "";
                iPos = 0;
                // Each pass adds one opening parenthesis and, from the second join on, a closing
                // one just before that join; e.g. three joins give "from ((A left join B on x)
                // left join C on y) left join D".
                for (int i = 1; i < joinCount; i++)
                {
                    parenStr+="(";
                    iPos = command.IndexOf(testStr, iPos, StringComparison.CurrentCultureIgnoreCase);
                    if (i != 1)
                    {
                        command=command.Insert(iPos,")");
                    }
                    iPos+=2;
                }
                command = command.Insert(command.IndexOf(testStr, iPos, StringComparison.CurrentCultureIgnoreCase), ")");
                iPos=command.IndexOf(" from ", StringComparison.CurrentCultureIgnoreCase);
                // When the text contains " count(*) ", the opening parentheses go after the second
                // " from " if there is one, otherwise after the first.
                if (command.IndexOf(" count(*) ", StringComparison.CurrentCultureIgnoreCase) > 0)
                {
                    int next = command.IndexOf(" from ", iPos + 1, StringComparison.CurrentCultureIgnoreCase);
                    if (next > 0)
                        iPos = next;
                }
                command = command.Insert(iPos+6, parenStr);

            }

            cmd.CommandText = command;
            return cmd;
        }

    }
}
