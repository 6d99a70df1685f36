using System;
using System.IO;
using System.Reflection;
using Ixdevex.Language;
using Ixdevex.Util;

namespace Ixdevex {
   /// <summary>Processes the Ixdevex definition file by reading and parsing it
   /// based on the Ixdevex.ebnf grammar file and generating the objects defined
   /// within into the package, calling the report and initialization methods of the
   /// UserInterface throughout.</summary>
   internal class DefinitionProcessor {

      /// <summary>Initializes a new DefinitionProcessor instance to work on the specified
      /// package (package.ProjectSourceFolderPath and definitionFileName) and take directions
      /// from the specified UserInterface.</summary>
      /// <param name="package">Package containing definitions to be processed.</param>
      /// <param name="ui">UserInterface within which to call progress methods</param>
      internal DefinitionProcessor(Package package, UserInterface ui) {
         this.package = package;
         this.ui = ui;
      }

      /// <summary>Deletes errors.txt in the package source file folder,
      /// then processes the definition file in the same folder, calling this objects ui
      /// methods (may be null) as appropriate. Any errors and result are written to Errors.txt,
      /// which is then opened.  Returns null if successful or a message describing the reason
      /// for failure and that Errors.txt should be checked.</summary>
      internal string ProcessDefinitionFile() {
         SetStatus("Preparing to parse definition file", 20);
         string sourceLeg = package.Model.ProjectSourceFolderPath;
         string errorFile = sourceLeg + @"Errors.txt";
         File.Delete(errorFile);
         string definitionPath = sourceLeg + package.DefinitionFileName;
         string definitions = File.ReadAllText(definitionPath);
         ErrorToken errors = ProcessDefinitions(definitions);
         switch (failedStage) {
            case Stage.Grammar:
               WriteErrors(null, errors, errorFile,
                           @"The following errors occurred while preparing to parse the definition file.",
                           grammarDump);
               return "Errors occurred preparing to parse the definition file.\n\nThe errors are listed in the file Errors.txt, now opened.";
            case Stage.Syntax:
               WriteErrors(definitions, errors, errorFile, @"The following syntax errors occurred parsing the definition file.");
               return "There are syntax errors in the definition file.\n\nThe errors are listed in the file Errors.txt, now opened.";
            case Stage.Semantics:
               WriteErrors(definitions, errors, errorFile, @"The following semantic errors occurred parsing the definition file.");
               return "There are semantic errors in the definition file.\n\nThe errors are listed in the file Errors.txt, now opened.";
         }
         // the domain numbers the new classes (Source removes those no longer defined)
         foreach (PersistentClass persistentClass in package.PersistentClasses)
            if (persistentClass.GetType() == typeof(ObjectClass))
               The.Domain.AddObjectClass((ObjectClass)persistentClass);
         if (package == The.Domain.IxdevexPackage)
            package.SetPackageMetaData(typeof(Persistent).Assembly);
         // Make an instance of each singleton now to initialize any associations
         foreach (ObjectClass singleton in package.FindSingletons())
            package.ParentEnvironment.GetEntryPoint(singleton, true);  // generates if needed
         SetStatus("Parsing and object generation complete", 100);
         return null;
      }

      /// <summary>Parses the definitions text with the grammar Ixdevex.ebnf, generates the
      /// objects defined within into the package and post update processes its object
      /// classes, without reading or writing any file and without binding classes to code.
      /// Returns null if successful, else the errors (their sections are positions in
      /// definitions).</summary>
      internal ErrorToken ProcessDefinitions(string definitions) {
         failedStage = Stage.Grammar;
         string grammarDefinitions = Utl.ReadEmbeddedTextResource(Assembly.GetExecutingAssembly(), "Ixdevex.ebnf");
         SyntaxParser parser;
         ErrorToken definitionErrors;
         IxdevexGenerator generator = new IxdevexGenerator(package, ui);
         bool generatedOk = SyntaxParser.GenerateParser(grammarDefinitions, generator, false, out parser, out definitionErrors);
         if (definitionErrors != null) {
            grammarDump = parser == null ? string.Empty : parser.DumpString(@"State on conflicts found-------------");
            return definitionErrors;
         }
         parser.SymbolPattern = @"(?:\.|,|;|%|=|!=|>=|<=|>|<|\(|\)|\{|\}|\[|\]|\|)|(?:\p{L}|\p{Nl}|_)(?:\p{L}|\p{Nl}|\p{Mn}|\p{Mc}|\p{Nd}|\p{Pc}|\p{Cf})*";
         failedStage = Stage.Syntax;
         SetStatus("parsing definition file", 40);
         Token processedDefinitions = parser.Parse(definitions, ", .");
         ErrorToken parseErrors = processedDefinitions as ErrorToken;
         if (parseErrors != null)
            return parseErrors;
         failedStage = Stage.Semantics;
         SetStatus("Generating defined objects", 60);
         Token generationErrors = parser.GenerateCode((ProductionToken)processedDefinitions);
         if (generationErrors is ErrorToken)
            return (ErrorToken)generationErrors;
         // Now post update process each class, which should result in
         //    no errors, but we do them here after all assocations have been resolved
         //    for robustness sake.
         SetStatus("Performing post update process", 80);
         definitionErrors = new ErrorToken();
         foreach (PersistentClass persistentClass in package.PersistentClasses) {
            if (persistentClass is ObjectClass) {
               ErrorToken postUpdateErrors = ((ObjectClass)persistentClass).PostUpdateProcess();
               if (postUpdateErrors != null)
                  definitionErrors.AddFrom(postUpdateErrors);
            }
         }
         if (definitionErrors.Count > 0)
            return definitionErrors;
         failedStage = Stage.None;
         return null;
      }

      /// <summary>Helper, writes the errors to the specfied error file and opens it for viewing.</summary>
      private void WriteErrors(string definitions, ErrorToken errors, string errorFile, string header) {
         WriteErrors(definitions, errors, errorFile, header, string.Empty);
      }

      /// <summary>Helper, writes the errors to the specfied error file and opens it for viewing.</summary>
      private void WriteErrors(string definitions, ErrorToken errors, string errorFile, string header, string extra) {
         try {
            using (StreamWriter errLog = new StreamWriter(errorFile)) {
               errLog.WriteLine(header);
               errLog.WriteLine();
               errLog.WriteLine();
               foreach (ErrorToken error in errors) {
                  Section section = error.Section;
                  if (!string.IsNullOrEmpty(definitions) && !section.IsEmpty && section.Start < definitions.Length) {
                     Section line = section.ContainingLineIn(definitions);   // line against whole defintions string
                     if (!line.IsEmpty) {
                        int cols = section.Start - line.Start;
                        errLog.WriteLine(line.From(definitions).Replace('\t', ' '));
                        errLog.Write(new string(' ', cols));
                        errLog.WriteLine('^');
                     }
                     errLog.Write("Line: ");
                     errLog.Write(section.LineNumberIn(definitions));
                     errLog.Write("   ");
                  }
                  errLog.WriteLine(error.ToString());
                  errLog.WriteLine();
                  errLog.WriteLine();
               }
               errLog.WriteLine();
               errLog.WriteLine(extra);
            }
            IDevelopmentEnvironment env = ExecutionContext.DevelopmentEnvironment;
            env.OpenFile(errorFile);
         }
         catch (Exception ex) {
            if (ui != null)
               ui.ReportError("Could not write errors to errors.txt file.", Utl.ExceptionText(ex, true));
            else
               throw;
         }
      }

      private void SetStatus(string message, float percentComplete) {
         status = message;
         if (ui != null)
            ui.SetStatus(message, percentComplete);
      }

      private enum Stage { None, Grammar, Syntax, Semantics }

      private Package package;
      private UserInterface ui;
      private string status;
      private Stage failedStage;
      private string grammarDump;
      
   }
}
