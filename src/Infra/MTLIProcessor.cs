using com.tellenix_systemes.alsavel.codegen.Infra.CodeEditorModel;

namespace com.tellenix_systemes.alsavel.codegen.Infra.Interfaces
{
    /// <summary>
    /// A processor of templates
    /// </summary>
    public interface MTLIProcessor
    {
        /// <summary>
        /// Parses a template file
        /// </summary>
        /// <param name="iMTLFile">the path of the template file</param>
        void AddFile(string iMTLFile);

        /// <summary>
        /// Parses template code
        /// </summary>
        /// <param name="iFileContent">the template code</param>
        void AddString(string iFileContent);

        /// <summary>
        /// Sets the value of an effectivity
        /// </summary>
        /// <param name="iEffectivity">the name of the effectivity</param>
        /// <param name="iValue">its value</param>
        void SetEffectivity(string iEffectivity, string iValue);

        /// <summary>
        /// Evaluates the templates
        /// </summary>
        /// <returns>the code editor model of the evaluation</returns>
        MTLCodeEditorModel Evaluate();
    }
}
