/*
 * Two static comparison methods on the main form order category attack summaries by Category and
 * attack events by Date, both ascending.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using DotDcmLib;
using DotDcmBusinessObjects;
using dotDcmReporter;
using Bravinia.Logger;

namespace dotDefenderCM
{
	public partial class FormMain : System.Windows.Forms.Form
	{

		private static int CategoriesComapiser(CategoryAttacksSummary c1,CategoryAttacksSummary c2)
		{
			return c1.Category.CompareTo(c2.Category);
		}

		private static int AttackComapiser(AttackEvent a1, AttackEvent a2)
		{
			// A negative result puts a1 before a2, so the oldest-compared Date sorts first.
			return a1.Date.CompareTo(a2.Date);
		}
	}
}
