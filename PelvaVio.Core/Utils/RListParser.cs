/*
 * Parses and writes a bracketed list notation. By default a list is enclosed in ( ) and each data
 * item in [ ], so "([a]([b][c]))" is a list holding a and a nested list of b and c. The
 * constructor scans the text once with a token stack, folding each finished element and list into
 * a single token, and requires exactly one list token to remain. GetData then turns that token
 * tree into nodes through a factory. ToString writes a node's children back out in the same form.
 */
using System.Collections.Generic;

namespace PelvaVio.Core.Utils {
  public class RListParserConfig {
    public static readonly RListParserConfig DefaultConfig = new RListParserConfig();
    public char BeginToken = '[';
    public char EndToken = ']';
    public char BeginList = '(';
    public char EndList = ')';
  }
  public class RListDataFactory : IRListDataFactory<RListData> {
    public RListData Create(string data)
    {
      return new RListData(data);
    }
    public RListData Create(System.Collections.Generic.List<PelvaVio.Core.Utils.RListData> children)
    {
      return new RListData(children);
    }
  }
  public class RListParser {
    /// <summary>
    /// BeginElement and BeginList mark open brackets on the stack; Element and List are finished
    /// items.
    /// </summary>
    enum TokenType {
      BeginElement,
      EndElement,
      Element,
      List,
      BeginList,
      EndList
    }
    class Token {
      TokenType _type;
      string _data;
      List<Token> _children = new List<Token>();
      public Token(TokenType type)
      {
        _type = type;
      }
      public Token(TokenType type, string data)
      {
        _type = type;
        _data = data;
      }
      public TokenType TokenType
      {
        get {
          return _type;
        }
      }
      public string Data
      {
        get {
          return _data;
        }
      }
      public List<Token> Children
      {
        get {
          return _children;
        }
      }
    }
    public RListData GetData()
    {
      return MakeRListData<PelvaVio.Core.Utils.RListData>(new PelvaVio.Core.Utils.RListDataFactory(),_tokens.Peek());
    }
    public T GetData<T>(PelvaVio.Core.Utils.IRListDataFactory<T> factory) where T : PelvaVio.Core.Utils.IRListData
    {
      return MakeRListData<T>(factory,_tokens.Peek());
    }
    /// <summary>
    /// Recursive walk: element tokens become data nodes, and list tokens become list nodes built
    /// from their converted children in order.
    /// </summary>
    T MakeRListData<T>(PelvaVio.Core.Utils.IRListDataFactory<T> factory, Token token) where T : PelvaVio.Core.Utils.IRListData
    {
      if (token.TokenType == TokenType.Element) {
        return factory.Create(token.Data);
      }
      if (token.TokenType == TokenType.List) {
        List<T> children = new List<T>();
        foreach (Token t in token.Children) {
          children.Add(MakeRListData<T>(factory,t));
        }
        return factory.Create(children);
      }
      throw new System.ArgumentException();
    }
    Stack<Token> _tokens = new Stack<Token>();
    public RListParser(string statement)
      : this(new RListParserConfig(),statement)
    {
    }
    public RListParser(RListParserConfig config, string statement)
    {
      System.Text.StringBuilder builder = new System.Text.StringBuilder();
      for (int i = 0; i < statement.Length; i++) {
        if (statement[i] == config.BeginToken) {
          // Each element starts a fresh buffer; characters are appended to it only while an open
          // element is on top of the stack.
          builder = new System.Text.StringBuilder();
          _tokens.Push(new Token(TokenType.BeginElement));
          continue;
        }
        if (statement[i] == config.EndToken) {
          if (_tokens.Count == 0) {
            throw new System.ArgumentException();
          }
          Token t = _tokens.Pop();
          if (t.TokenType != TokenType.BeginElement) {
            throw new System.ArgumentException();
          }
          // The open marker is replaced by the finished element with the collected text, e.g.
          // "[ab]" leaves an Element token holding "ab".
          _tokens.Push(new Token(TokenType.Element,builder.ToString()));
          continue;
        }
        if (statement[i] == config.BeginList) {
          // Inside an open element the list characters fall through and are kept as text, so
          // "[a(b)]" yields the data "a(b)".
          if (_tokens.Count == 0 || _tokens.Peek().TokenType != TokenType.BeginElement) {
            _tokens.Push(new Token(TokenType.BeginList));
            continue;
          }
        }
        if (statement[i] == config.EndList) {
          if (_tokens.Count == 0 || _tokens.Peek().TokenType != TokenType.BeginElement) {
            bool done = false;
            Token list = new Token(TokenType.List);
            List<Token> temp = new List<Token>();
            // Pops finished items back to the nearest BeginList; they come off in reverse, so the
            // list is reversed to restore text order before it replaces the marker.
            while (!done && _tokens.Count != 0) {
              Token t = _tokens.Pop();
              if (t.TokenType == TokenType.Element || t.TokenType == TokenType.List) {
                temp.Add(t);
              }
              else if (t.TokenType == TokenType.BeginList) {
                temp.Reverse();
                list.Children.AddRange(temp);
                _tokens.Push(list);
                done = true;
              }
              else {
                // An element still open beneath the closing list mark makes the text invalid.
                throw new System.ArgumentException();
              }
            }
            // Running out of tokens means this closing mark had no opening one.
            if (!done) {
              throw new System.ArgumentException();
            }
            continue;
          }
        }
        Token t2 = null;
        if (_tokens.Count != 0) {
          t2 = _tokens.Peek();
        }
        // Outside an element only whitespace may appear between tokens; any other character makes
        // the text invalid.
        if (t2 == null || t2.TokenType != TokenType.BeginElement) {
          if (!char.IsWhiteSpace(statement[i])) {
            throw new System.ArgumentException();
          }
          continue;
        }
        else {
          builder.Append(statement[i]);
        }
      }
      // Valid text leaves exactly one token, the outer list; e.g. "()()" leaves two tokens and
      // "[a]" leaves an element, so both fail.
      if (_tokens.Count != 1) {
        throw new System.ArgumentException();
      }
      if (_tokens.Peek().TokenType != TokenType.List) {
        throw new System.ArgumentException();
      }
    }
    public static string ToString(IRListData data, RListParserConfig config)
    {
      System.Text.StringBuilder builder = new System.Text.StringBuilder();
      // Only the root's children are written, inside one outer pair of list marks, so the root
      // must be a list; a data root throws from Children.
      ToStringList(builder,data.Children,config);
      return builder.ToString();
    }
    public static string ToString(IRListData data)
    {
      return ToString(data,new RListParserConfig());
    }
    static void ToStringList(
      System.Text.StringBuilder builder,
      System.Collections.Generic.IEnumerable<IRListData> children,
      RListParserConfig config
      )
    {
      builder.Append(config.BeginList);
      foreach (RListData d in children) {
        if (!d.IsData) {
          ToStringList(builder,d.Children,config);
        }
        else {
          builder.Append(config.BeginToken);
          builder.Append(d.Data);
          builder.Append(config.EndToken);
        }
      }
      builder.Append(config.EndList);
    }
  }
}
