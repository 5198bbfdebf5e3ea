/*
 * Interfaces for custom filters: each condition has a name and a list of comparisons, and each
 * comparison pairs a method string with an array of values.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NORROTO.Kernel.CustomFilter
{
  public interface IConditionTemplate
  {
    string Name { get; }
    string Title { get; }
    string Type { get; }
  }

  public interface IConditionTemplates : IEnumerable<IConditionTemplate>
  {
    /// <summary>
    /// Appends a text description of the given conditions to txt instead of returning a string.
    /// </summary>
    void PrepareDescription(IEnumerable<ICondition> conditions, StringBuilder txt);
  }

  public interface IComparision
  {
    string Method { get; set; }
    string[] Values { get; set; }
  }

  public interface IComparisionList : IEnumerable<IComparision>
  {
    int Count { get; }
  }

  public interface ICondition
  {
    string Name { get; set; }
    IComparisionList Comparisions { get; set; }
  }

  public interface IConditionList : IEnumerable<ICondition>
  {
    int Count { get; }
  }

}
