/*
 * Names a list of SQLServerInstance entries, shared through AppGlobal.SQLServerInstances.
 */
using System.Collections.Generic;

namespace VelmeVik
{
    public class SQLServerInstances : List<SQLServerInstance>{}
}
