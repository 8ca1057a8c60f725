/*
 * Reads the title attribute of the running assembly, which the wait dialog shows as its window
 * caption.
 */
using System;
using System.Reflection;
namespace FenveLia.PelviNor.FA95Updater {
	static class AsmInfo {
		public static string Title {
			get {
				Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
				AssemblyTitleAttribute ct = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyTitleAttribute));
				return ct.Title;
			}
		}
	}
}
