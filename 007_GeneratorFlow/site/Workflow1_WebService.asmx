<%@ WebService Class="GeneratorFlow.Workflow1_WebService" %>
