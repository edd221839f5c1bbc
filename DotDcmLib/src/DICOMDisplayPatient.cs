/*
 * Declares one static table, shared by all code, mapping string keys to integers.
 */
using System.Collections.Generic;

internal class DICOMDisplayPatient
{
    internal static Dictionary<string, int> _priorityOrder;
}
