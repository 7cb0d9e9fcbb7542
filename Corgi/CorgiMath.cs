using System;
using System.Collections.Generic;
using System.Globalization;

namespace Corgi {
    public static class CorgiMath {
        public static double Eval(string input) {
            return Evaluate(input);
        }

        public static double Evaluate(string input) {
            // Wrapping the input in parentheses makes the final ")" trigger the reduction. An
            // empty input leaves no value, and the final Pop throws.
            string str = "(" + input + ")";
            Stack<string> stack = new Stack<string>();
            Stack<double> stack2 = new Stack<double>();
            String operand = "";
            // Parse string
            for (int i = 0; i < str.Length; i++) {
                string substr = str.Substring(i, 1);
                bool notOperand = true;
                if (substr.Equals("(")) {
                    // GROUP
                    stack.Push(substr);
                } else if (substr.Equals("+")) {
                    // ADDITION
                    stack.Push(substr);
                    // Each operator pushes the digits read before it. After a ")" there are none:
                    // the group's value already stands on the stack.
                    if (!string.IsNullOrWhiteSpace(operand))
                        stack2.Push(double.Parse(operand, CultureInfo.InvariantCulture));
                } else if (substr.Equals("-")) {
                    // SUBTRACTION
                    stack.Push(substr);
                    if (!string.IsNullOrWhiteSpace(operand))
                        stack2.Push(double.Parse(operand, CultureInfo.InvariantCulture));
                } else if (substr.Equals("*")) {
                    // MULTIPLICATION
                    stack.Push(substr);
                    if (!string.IsNullOrWhiteSpace(operand))
                        stack2.Push(double.Parse(operand, CultureInfo.InvariantCulture));
                } else if (substr.Equals("/")) {
                    // DIVISION
                    stack.Push(substr);
                    if (!string.IsNullOrWhiteSpace(operand))
                        stack2.Push(double.Parse(operand, CultureInfo.InvariantCulture));
                } else if (substr.Equals(")")) {
                    // CALCULATION
                    if (!string.IsNullOrWhiteSpace(operand))
                        stack2.Push(double.Parse(operand, CultureInfo.InvariantCulture));
                    // Reduces the group's operators, back to its "(", from right to left with no
                    // precedence. "1-2+3" gives 1-(2+3) = -4, and "2*3+4" gives 2*(3+4) = 14.
                    string oper;
                    while (!(oper = stack.Pop()).Equals("(")) {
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
