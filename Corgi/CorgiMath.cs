using System;
using System.Collections.Generic;
using System.Globalization;

namespace Corgi {
    public static class CorgiMath {
        public static double Eval(string input) {
            return Evaluate(input);
        }

        public static double Evaluate(string input) {
            // Input must be non-empty, because Substring(0, 1) throws otherwise. Wrapping the
            // input in parentheses makes the final ")" trigger the reduction.
            string str = input.Substring(0, 1) == "(" ? input : "(" + input + ")";
            Stack<string> stack = new Stack<string>();
            Stack<double> stack2 = new Stack<double>();
            String operand = "";
            // Parse string
            for (int i = 0; i < str.Length; i++) {
                string substr = str.Substring(i, 1);
                bool notOperand = true;
                if (substr.Equals("(")) {
                } else if (substr.Equals("+")) {
                    // ADDITION
                    stack.Push(substr);
                    // Each operator pushes the digits read before it, so every operator must
                    // follow a number. double.Parse throws on empty text.
                    stack2.Push(double.Parse(operand, CultureInfo.InvariantCulture));
                } else if (substr.Equals("-")) {
                    // SUBTRACTION
                    stack.Push(substr);
                    stack2.Push(double.Parse(operand, CultureInfo.InvariantCulture));
                } else if (substr.Equals("*")) {
                    // MULTIPLICATION
                    stack.Push(substr);
                    stack2.Push(double.Parse(operand, CultureInfo.InvariantCulture));
                } else if (substr.Equals("/")) {
                    // DIVISION
                    stack.Push(substr);
                    stack2.Push(double.Parse(operand, CultureInfo.InvariantCulture));
                } else if (substr.Equals(")")) {
                    // CALCULATION
                    stack2.Push(double.Parse(operand, CultureInfo.InvariantCulture));
                    // Reduces every stacked operator from right to left with no precedence.
                    // "1-2+3" gives 1-(2+3) = -4, and "2*3+4" gives 2*(3+4) = 14.
                    int z = stack.Count;
                    while (z > 0) {
                        string oper = stack.Pop();
                        double val = stack2.Pop();
                        if (oper.Equals("+"))
                            val = stack2.Pop() + val;
                        else if (oper.Equals("-"))
                            val = stack2.Pop() - val;
                        else if (oper.Equals("*"))
                            val = stack2.Pop() * val;
                        else if (oper.Equals("/"))
                            val = stack2.Pop() / val;
                        stack2.Push(val);
                        z--;
                    }
                } else {
                    // STORE TEMPORARILY
                    operand += substr;
                    // Any character that is not an operator or a parenthesis is added to the
                    // current number. Every other character clears the number.
                    notOperand = false;
                }
                if (notOperand)
                    operand = "";
            }
            return stack2.Pop();
        }
    }
}
