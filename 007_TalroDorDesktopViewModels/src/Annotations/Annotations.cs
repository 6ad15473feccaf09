namespace TalroDor.Desktop.ViewModels.Annotations
{
	/// <summary>
	/// Indicates that the value of the marked element could be <c>null</c> sometimes,
	/// so the check for <c>null</c> is necessary before its usage
	/// </summary>
	/// <example><code>
	/// [CanBeNull] public object Test() { return null; }
	/// 
	/// public void UseTest() {
	///   var p = Test();
	///   var s = p.ToString(); // Warning: Possible 'System.NullReferenceException'
	/// }
	/// </code></example>
	[System.AttributeUsage(
	  System.AttributeTargets.Method | System.AttributeTargets.Property |
	  System.AttributeTargets.Field | System.AttributeTargets.Event |
	  System.AttributeTargets.Parameter | System.AttributeTargets.Delegate)]
	public sealed class CanBeNullAttribute : System.Attribute { }

	/// <summary>
	/// Indicates that the value of the marked element could never be <c>null</c>
	/// </summary>
	/// <example><code>
	/// [NotNull] public object Foo() {
	///   return null; // Warning: Possible 'null' assignment
	/// }
	/// </code></example>
	[System.AttributeUsage(
	  System.AttributeTargets.Method | System.AttributeTargets.Property |
	  System.AttributeTargets.Field | System.AttributeTargets.Event |
	  System.AttributeTargets.Parameter | System.AttributeTargets.Delegate)]
	public sealed class NotNullAttribute : System.Attribute { }

	/// <summary>
	/// Indicates that collection or enumerable value does not contain null elements
	/// </summary>
	[System.AttributeUsage(
	  System.AttributeTargets.Method | System.AttributeTargets.Property |
	  System.AttributeTargets.Field | System.AttributeTargets.Parameter | System.AttributeTargets.Delegate)]
	public sealed class ItemNotNullAttribute : System.Attribute { }

	/// <summary>
	/// Indicates that collection or enumerable value can contain null elements
	/// </summary>
	[System.AttributeUsage(
	  System.AttributeTargets.Method | System.AttributeTargets.Property |
	  System.AttributeTargets.Field | System.AttributeTargets.Parameter | System.AttributeTargets.Delegate)]
	public sealed class ItemCanBeNullAttribute : System.Attribute { }

	/// <summary>
	/// Indicates that the marked method builds string by format pattern and (optional) arguments.
	/// Parameter, which contains format string, should be given in constructor.
	/// The format string should be in <see cref="string.Format(IFormatProvider,string,object[])"/>-like form
	/// </summary>
	/// <example><code>
	/// [StringFormatMethod("message")]
	/// public void ShowError(string message, params object[] args) { /* do something */ }
	///
	/// public void Foo() {
	///   ShowError("Failed: {0}"); // Warning: Non-existing argument in format string
	/// }
	/// </code></example>
	[System.AttributeUsage(
	  System.AttributeTargets.Constructor | System.AttributeTargets.Method |
	  System.AttributeTargets.Property | System.AttributeTargets.Delegate)]
	public sealed class StringFormatMethodAttribute : System.Attribute
	{
		/// <param name="formatParameterName">
		/// Specifies which parameter of an annotated method should be treated as format-string
		/// </param>
		public StringFormatMethodAttribute(string formatParameterName)
		{
			// These attributes carry no runtime behaviour. They are metadata read by code
			// analysis, and the constructors only store their arguments.
			FormatParameterName = formatParameterName;
		}

		/// <summary>
		/// Fixed at construction because the setter is private.
		/// </summary>
		public string FormatParameterName { get; private set; }
	}

	/// <summary>
	/// For a parameter that is expected to be one of the limited set of values.
	/// Specify fields of which type should be used as values for this parameter
	/// </summary>
	[System.AttributeUsage(
		System.AttributeTargets.Property | System.AttributeTargets.Field | System.AttributeTargets.Parameter)]
	public sealed class ValueProviderAttribute : System.Attribute
	{
		/// <summary>
		/// The name refers to the type whose fields supply the allowed values.
		/// </summary>
		public ValueProviderAttribute(string name)
		{
			Name = name;
		}

		/// <summary>
		/// Marked NotNull for analysis only. The constructor stores whatever it receives, including
		/// null.
		/// </summary>
		[NotNull]
		public string Name { get; private set; }
	}

	/// <summary>
	/// Indicates that the function argument should be string literal and match one
	/// of the parameters of the caller function.
	/// For example, ReSharper annotates the parameter of <see cref="System.ArgumentNullException"/>
	/// </summary>
	/// <example><code>
	/// public void Foo(string param) {
	///   if (param == null)
	///     throw new ArgumentNullException("par"); // Warning: Cannot resolve symbol
	/// }
	/// </code></example>
	[System.AttributeUsage(System.AttributeTargets.Parameter)]
	public sealed class InvokerParameterNameAttribute : System.Attribute { }

	/// <summary>
	/// Indicates that the method is contained in a type that implements
	/// <see cref="System.ComponentModel.INotifyPropertyChanged"/> interface
	/// and this method is used to notify that some property value changed
	/// </summary>
	/// <remarks>
	/// The method should be non-static and conform to one of the supported signatures:
	/// <list>
	/// <item><c>NotifyChanged(string)</c></item>
	/// <item><c>NotifyChanged(params string[])</c></item>
	/// <item><c>NotifyChanged{T}(Expression{Func{T}})</c></item>
	/// <item><c>NotifyChanged{T,U}(Expression{Func{T,U}})</c></item>
	/// <item><c>SetProperty{T}(ref T, T, string)</c></item>
	/// </list>
	/// </remarks>
	/// <example><code>
	/// public class Foo : INotifyPropertyChanged {
	///   public event PropertyChangedEventHandler PropertyChanged;
	///
	///   [NotifyPropertyChangedInvocator]
	///   protected virtual void NotifyChanged(string propertyName) { ... }
	///
	///   private string _name;
	///   public string Name {
	///     get { return _name; }
	///     set { _name = value; NotifyChanged("LastName"); /* Warning */ }
	///   }
	/// }
	/// </code>
	/// Examples of generated notifications:
	/// <list>
	/// <item><c>NotifyChanged("Property")</c></item>
	/// <item><c>NotifyChanged(() =&gt; Property)</c></item>
	/// <item><c>NotifyChanged((VM x) =&gt; x.Property)</c></item>
	/// <item><c>SetProperty(ref myField, value, "Property")</c></item>
	/// </list>
	/// </example>
	[System.AttributeUsage(System.AttributeTargets.Method)]
	public sealed class NotifyPropertyChangedInvocatorAttribute : System.Attribute
	{
		/// <summary>
		/// With this form ParameterName stays null.
		/// </summary>
		public NotifyPropertyChangedInvocatorAttribute() { }
		/// <summary>
		/// Names a parameter of the marked method. It is stored exactly as given.
		/// </summary>
		public NotifyPropertyChangedInvocatorAttribute(string parameterName)
		{
			ParameterName = parameterName;
		}

		public string ParameterName { get; private set; }
	}

	/// <summary>
	/// Describes dependency between method input and output
	/// </summary>
	/// <syntax>
	/// <p>Function Definition Table syntax:</p>
	/// <list>
	/// <item>FDT      ::= FDTRow [;FDTRow]*</item>
	/// <item>FDTRow   ::= Input =&gt; Output | Output &lt;= Input</item>
	/// <item>Input    ::= ParameterName: Value [, Input]*</item>
	/// <item>Output   ::= [ParameterName: Value]* {halt|stop|void|nothing|Value}</item>
	/// <item>Value    ::= true | false | null | notnull | canbenull</item>
	/// </list>
	/// If method has single input parameter, it's name could be omitted.<br/>
	/// Using <c>halt</c> (or <c>void</c>/<c>nothing</c>, which is the same)
	/// for method output means that the methos doesn't return normally.<br/>
	/// <c>canbenull</c> annotation is only applicable for output parameters.<br/>
	/// You can use multiple [ContractAnnotation] for each FDT row, or use single
	/// attribute with rows separated by semicolon.<br/>
	/// </syntax>
	/// <examples><list>
	/// <item><code>
	/// [ContractAnnotation("=&gt; halt")]
	/// public void TerminationMethod()
	/// </code></item>
	/// <item><code>
	/// [ContractAnnotation("halt &lt;= condition: false")]
	/// public void Assert(bool condition, string text) // regular assertion method
	/// </code></item>
	/// <item><code>
	/// [ContractAnnotation("s:null =&gt; true")]
	/// public bool IsNullOrEmpty(string s) // string.IsNullOrEmpty()
	/// </code></item>
	/// <item><code>
	/// // A method that returns null if the parameter is null,
	/// // and not null if the parameter is not null
	/// [ContractAnnotation("null =&gt; null; notnull =&gt; notnull")]
	/// public object Transform(object data)
	/// </code></item>
	/// <item><code>
	/// [ContractAnnotation("s:null=&gt;false; =&gt;true,result:notnull; =&gt;false, result:null")]
	/// public bool TryParse(string s, out Person result)
	/// </code></item>
	/// </list></examples>
	[System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContractAnnotationAttribute : System.Attribute
	{
		/// <summary>
		/// Equivalent to passing false for forceFullStates.
		/// </summary>
		public ContractAnnotationAttribute([NotNull] string contract)
		  : this(contract, false)
		{ }

		/// <summary>
		/// The contract uses the table syntax above, e.g. "s:null =&gt; true". Several rows can be
		/// separated by semicolons or given as repeated attributes, since AllowMultiple is true.
		/// </summary>
		public ContractAnnotationAttribute([NotNull] string contract, bool forceFullStates)
		{
			Contract = contract;
			ForceFullStates = forceFullStates;
		}

		/// <summary>
		/// Holds the contract text exactly as passed. It is not parsed or validated here.
		/// </summary>
		public string Contract { get; private set; }
		public bool ForceFullStates { get; private set; }
	}
}
